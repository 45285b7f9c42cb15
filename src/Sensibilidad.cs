using UnityEngine;

/// <summary>
/// Applies the stored look sensitivity to the camera controller.
/// </summary>
public class Sensibilidad : MonoBehaviour
{
    public void Initialize()
    {
        SimpleCamController.instance.sensivityValue = PlayerPrefs.GetFloat("sensibilidad", SimpleCamController.instance.sensivityValue);
    }
}
