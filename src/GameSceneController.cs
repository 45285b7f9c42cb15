/*
 * Scene-level controller, published as a static instance in Awake. Start sets up sensitivity and
 * schedules the MrMeat reset. It also sets fog and camera range by difficulty. It toggles pause
 * through Time.timeScale and the pause window, and on return to the menu it restores time, stops
 * audio and loads scene index 1.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

public class GameSceneController : MonoBehaviour
{
    public static GameSceneController instance;
    public GameObject pauseWindow;
    public GameObject gameoverWindow;
    public Sensibilidad sensibility;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        sensibility.Initialize();
        // Invoke runs on scaled time, so a pause at timeScale 0 delays this one-second reset.
        Invoke("InitializeMrMeat", 1);
        if (EstadoJuego.estadoJuego.dificultad == EstadoJuego.Dificultad.Extrema)
        {
            RenderSettings.fog = true;
            RenderSettings.fogMode = FogMode.Linear;
            RenderSettings.fogStartDistance = 3;
            // The far clip plane matches the fog end at 5.5, so nothing past the fully fogged
            // distance is drawn; otherwise the range is 22 with no fog.
            RenderSettings.fogEndDistance = 5.5f;

            //Depth fog
            Vista.vista.GetComponent<Camera>().farClipPlane = 5.5f;
        }
        else
        {
            RenderSettings.fog = false;

            //Depth fog
            Vista.vista.GetComponent<Camera>().farClipPlane = 22;
        }
    }

    public void InitializeMrMeat()
    {
        MrMeatBehaviour.instance.ResetMrMeat();
    }

    public void OnPause(bool paused)
    {
        pauseWindow.SetActive(paused);

        if (paused)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }


      
    }

    void OnApplicationPause(bool pause)
    {
        // Losing focus only pauses the game; coming back does not resume it, so the pause window
        // stays open.
        if (pause)
        {

            OnPause(pause);

        }


    }

    public void OnBackToMenu()
    {
        Debug.LogError("GameSceneController_OnBackToMenu");
        MasterAudio.StopEverything();
        // timeScale carries across scene loads, so leaving from a paused state would otherwise
        // freeze the menu.
        Time.timeScale = 1;
        SceneManager.LoadScene(1);

        AndroidJavaClass clase = new AndroidJavaClass("com.example.ucad.ADManager");
        clase.CallStatic("ShowBanner");
        clase.Dispose();


    }
}
