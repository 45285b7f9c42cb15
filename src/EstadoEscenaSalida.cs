/*
 * Drives the closing scene. On Start it plays the camera's "CamaraEscapar" animation and shows the
 * end sign after 6.7 seconds. After 12 seconds it either opens the rating prompt or, if a "rate"
 * preference is already stored, loads the menu scene. OnClickRateButton stores that preference, so
 * later runs skip the prompt.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.SceneManagement;

public class EstadoEscenaSalida : MonoBehaviour
{
    public GameObject camara;
    AudioSource fuente;
    public GameObject rateMessage;
    public GameObject buttons;

    void Awake()
    {
        fuente = GetComponent<AudioSource>();
    }
    // Start is called before the first frame update
    void Start()
    {
        

        camara.GetComponent<Animator>().Play("CamaraEscapar");
        // Both timers start at the same moment, so the sign appears about 5.3 seconds (12 − 6.7)
        // before either the prompt or the menu load.
        Invoke(nameof(activar_cartel_fin), 6.7f);

        // Only the presence of the key is checked, not its value. Any stored "rate" entry sends
        // the scene straight back to the menu.
        if (!PlayerPrefs.HasKey("rate"))
        {
            Invoke(nameof(ShowRate), 12f);
        }
        else
        {
            Invoke(nameof(BackToMenu), 12f);
        }
        
    }
    void activar_cartel_fin()
    {
        UI_Canvas.ui_canvas.cartel_fin.SetActive(true);

    }

    void cambiar_escena()
    {
        AdsManager.instance.OnStopGhostModeAds();
        AnalyticsManager.instance.OnCompleteGame();
    }

    public void ShowRate()
    {
        rateMessage.SetActive(true);
        buttons.SetActive(true);
    }

    public void OnClickRateButton()
    {
        SettingsController.instance.OnClickRate();
        PlayerPrefs.SetInt("rate", 1);
    }

    public void BackToMenu()
    {
        SceneManager.LoadScene("EscenaMenu");
    }
}
