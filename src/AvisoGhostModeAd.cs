/*
 * Fades a label in from transparent black toward opaque white, holds it for one second, fades it
 * out and hides it; Activar shows the label and starts that coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using System.Collections;
using TMPro;

public class AvisoGhostModeAd : MonoBehaviour
{

    public TextMeshProUGUI texto;
    private AudioSource fuente;

    void Awake()
    {
    }

    public void Activar()
    {
        texto.gameObject.SetActive(true);
        texto.color = new Color(0, 0, 0, 0);
        StartCoroutine(Desaparecer());
    }

    IEnumerator Desaparecer()
    {
        while (texto.color.a < 0.9f)
        {
            // Each frame closes 0.75 × deltaTime of the remaining gap, so alpha only nears its
            // target; at 60 fps that is 1.25% per frame, hence the 0.9 cut-off.
            texto.color = Color.Lerp(texto.color, new Color(1, 1, 1, 1), 0.75f * Time.deltaTime);
            yield return null;
        }
        yield return new WaitForSeconds(1);

        while (texto.color.a > 0.1f)
        {
            texto.color = Color.Lerp(texto.color, new Color(1, 1, 1, 0), 1f * Time.deltaTime);
            yield return null;
        }
        texto.gameObject.SetActive(false);
    }

   
    
}
