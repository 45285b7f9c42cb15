/*
 * Eases each listed AudioSource down to a fifth of its starting volume while a linecast to the
 * AudioListener hits level geometry, and back up when the line is clear. Awake finds the listener,
 * Start records the base volumes, and a coroutine updates every source once per frame.
 */
using System.Collections;
using UnityEngine;

public class AudioCorrector : MonoBehaviour {

    public AudioSource[] fuentes;

    Transform jugador;
    float[] volumenInicial;
    float volumenFinal;

    const float VOL = 0.2f;
    const float VEL = 5.0f;

    void Awake() {
        jugador = FindObjectOfType<AudioListener>().transform;
    }

    void Start() {
        // Base volumes are read once, before the coroutine first runs, so later fades always scale
        // from the Inspector values and never from an already lowered level.
        volumenInicial = new float[fuentes.Length];
        for (int i = 0; i < fuentes.Length; i++) {
            volumenInicial[i] = fuentes[i].volume;
        }
        StartCoroutine(Regular());
    }

    bool Linecast() {
        return Physics.Linecast(transform.position, jugador.position, LayerMask.GetMask(Layers.ESTATICO, Layers.OBJETO_SOLIDO, Layers.SUELO_IA));
    }

    IEnumerator Regular() {
        while (true) {
            for (int i = 0; i < fuentes.Length; i++) {
                volumenFinal = Linecast() ? volumenInicial[i]*VOL : volumenInicial[i];
                // Mathf.Lerp clamps its factor to 0..1. At 60 fps the factor is 5 × 0.0167 ≈
                // 0.083, so a source at 0.5 heading to 0.1 falls to about 0.47 in one frame.
                fuentes[i].volume = Mathf.Lerp(fuentes[i].volume, volumenFinal, VEL*Time.deltaTime);
            }
            yield return null;
        }
    }
}
