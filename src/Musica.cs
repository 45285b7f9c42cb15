/*
 * Publishes the last instance to wake through the static musica field and fades its AudioSource
 * out by 0.5 volume per second, every frame, until the volume reaches zero or less.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Musica : MonoBehaviour
{
    public static Musica musica;
    public AudioSource fuente;

    private void Awake()
    {
        musica = this;
    }

    public void DesvanecerMusica()
    {
        StartCoroutine(Desvanecer());
    }

    private IEnumerator Desvanecer()
    {
        float velocidad = 0.5f;
        // From a volume of 1 the fade takes about 2 seconds. Calling DesvanecerMusica twice runs
        // two fades, so the volume falls twice as fast.
        while (fuente.volume > 0)
        {
            fuente.volume -= velocidad * Time.deltaTime;
            yield return null;
        }
    }
}
