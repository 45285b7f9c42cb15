/*
 * Plays the patrol sound first after 60 to 179 seconds, then again every 180 to 239 seconds.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class PatrullaDePolicia : MonoBehaviour
{
    void Start()
    {
        Invoke("Reproducir", Random.Range(60,180));
    }

    private void Reproducir()
    {
        MasterAudio.PlaySound("PatrullaPolicia");
        Invoke("Reproducir", Random.Range(180,240));
    }
}
