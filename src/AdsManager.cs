using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Decides when an interstitial is shown and under which placement key; kept across scene loads.
/// No ad is shown once the remove-ads purchase is made.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;
    public static AdPlacementData lastPlacementData;

    public List<AdPlacementData> placements;

    [Header("Modo fantasma")]
    public float intervaloGhostMode = 120f;
    public float duracionAvisoGhostMode = 6.5f;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void CheckAd(PlacementName placement)
    {
        if (VariablesGlobales.removeAdsBought)
            return;

        lastPlacementData = placements.Find(p => p.placement == placement);
        if (lastPlacementData != null && MediationManager.instance.isInterstitialReady)
        {
            MediationManager.instance.ShowInterstitial(lastPlacementData.placementKey);
        }
    }

    public void OnPayRemoveAds(Product product)
    {
        VariablesGlobales.removeAdsBought = true;
        OnStopGhostModeAds();
        AnalyticsManager.instance.OnRemoveAds(product);
    }

    /// <summary>
    /// Ghost mode only: every interval the warning is shown, then an ad follows it.
    /// </summary>
    public void OnStartGhostMode()
    {
        if (EstadoJuego.estadoJuego.dificultad != EstadoJuego.Dificultad.Fantasma || VariablesGlobales.removeAdsBought)
            return;

        StopCoroutine("GhostModeAds");
        StartCoroutine("GhostModeAds");
    }

    IEnumerator GhostModeAds()
    {
        while (true)
        {
            yield return new WaitForSeconds(intervaloGhostMode);

            AvisoGhostModeAd aviso = FindObjectOfType<AvisoGhostModeAd>();
            if (aviso != null)
            {
                aviso.Activar();
                yield return new WaitForSeconds(duracionAvisoGhostMode);
            }
            CheckAd(PlacementName.GHOSTMODE);
        }
    }

    public void OnStopGhostModeAds()
    {
        StopCoroutine("GhostModeAds");
    }

    public void OnBackToMenu()
    {
        OnStopGhostModeAds();
        CheckAd(PlacementName.BACKTOMENU);
    }
}
