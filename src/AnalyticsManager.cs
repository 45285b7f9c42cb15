/*
 * Reports gameplay, ad, purchase and promotion events to Unity Analytics as custom events, and
 * tags several of them with the current difficulty from EstadoJuego.estadoJuego. Awake sets a
 * static instance and keeps it across scene loads, so other code can call it through that field.
 * OnStartGame and OnDayOver also call a static Java method on an Android class.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;

public class AnalyticsManager : MonoBehaviour
{
    /// <summary>
    /// Set only in Awake, so callers that run before any instance wakes see null.
    /// </summary>
    public static AnalyticsManager instance;
    
    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void OnShowAd(PlacementName placement)
    {
        // Each placement gets its own lowercased event name, such as "ShowAd_" followed by the
        // placement's enum name.
        AnalyticsEvent.Custom("ShowAd_" + placement.ToString().ToLower());
    }

    public void OnProgressGameLocks(string lockName)
    {
        AnalyticsEvent.Custom("ProgressLocks", new Dictionary<string, object>
        {
            { "mode", EstadoJuego.estadoJuego.dificultad.ToString() },
            { "lock_name", lockName }
        });
    }

    public void OnStartGame()
    {
        // The Java call runs before the event is sent here, but after it in OnDayOver.
        var ad = new AndroidJavaClass("com.example.ucad.ADManager");
        ad.CallStatic("ShowInsert");

        AnalyticsEvent.Custom("StartGame", new Dictionary<string, object>
        {
            { "mode", EstadoJuego.estadoJuego.dificultad.ToString() }
        });
    }

    public void OnGameOver()
    {
        AnalyticsEvent.Custom("GameOver", new Dictionary<string, object>
        {
            { "mode", EstadoJuego.estadoJuego.dificultad.ToString() }
        });
    }

    public void OnDayOver()
    {
        AnalyticsEvent.Custom("DayOver");

        var ad = new AndroidJavaClass("com.example.ucad.ADManager");
        ad.CallStatic("ShowInsert");
    }

    public void OnCompleteGame()
    {
        AnalyticsEvent.Custom("CompleteGame", new Dictionary<string, object>
        {
            { "mode", EstadoJuego.estadoJuego.dificultad.ToString() }
        });
    }

    public void OnRemoveAds(Product p)
    {
        // The store's localized price is cast from decimal to float, and the remaining transaction
        // fields are passed as null.
        AnalyticsEvent.IAPTransaction("Menu", (float)p.metadata.localizedPrice, "eliminar_publicidad", null, null, null);
    }

    public void OnClickEvilNun(string platform)
    {
        AnalyticsEvent.Custom("Click_CrossPromo_EvilNun_" + platform);
    }

    public void OnClickRate(string platform)
    {
        AnalyticsEvent.Custom("Click_Rate_" + platform);
    }
}
