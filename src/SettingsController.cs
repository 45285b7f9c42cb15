using UnityEngine;

public class SettingsController : MonoBehaviour
{
    public static SettingsController instance;
    public string urlTienda;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Opens the game's store page to rate it.
    /// </summary>
    public void OnClickRate()
    {
        AnalyticsManager.instance.OnClickRate("Android");
        Application.OpenURL(urlTienda);
    }
}
