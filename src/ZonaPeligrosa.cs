/*
 * A trigger zone watched by the surveillance camera. While the camera is not broken, a Jugador
 * entering reports noise of 100 here to MrMeatBehaviour. It also plays the camera sound at the
 * camera, unless the previous entry was under 0.5 s ago.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class ZonaPeligrosa : MonoBehaviour
{
    private CamaraDeVigilancia camara;
    private float ultimaReproduccion;

    private void Awake()
    {
        camara = FindObjectOfType<CamaraDeVigilancia>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Jugador") && !camara.rota)
        {
            MrMeatBehaviour.instance.AddNoise(transform.position, 100f, "");
            if (Time.time - ultimaReproduccion > 0.5f)
            {
                DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtTransform("camera", camara.transform);
            }

            // The time is updated on every entry, even when the sound was skipped. Entries at 1.0,
            // 1.3 and 1.6 s play the sound only at 1.0.
            ultimaReproduccion = Time.time;
        }
    }
}
