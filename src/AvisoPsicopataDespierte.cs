/*
 * Shows a localized wake-up message with MrMeatBehaviour.instance.sleepTime written in, keeps it
 * invisible for two seconds, shows it fully white for four, then fades it out and hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using System.Collections;
using TMPro;
using I2.Loc;

public class AvisoPsicopataDespierte : MonoBehaviour
{

    public TextMeshProUGUI texto;
    private AudioSource fuente;

    public void Activar()
    {
        texto.gameObject.SetActive(true);
        texto.color = new Color(0, 0, 0, 0);
        // Each literal {0} in the translated text is replaced with the sleep time.
        texto.text = LocalizationManager.GetTranslation("mrmeat_wakeup_message").Replace("{0}", MrMeatBehaviour.instance.sleepTime.ToString());
        StartCoroutine(Desaparecer());
    }

    IEnumerator Desaparecer()
    {
        yield return new WaitForSeconds(2);

        texto.color = Color.white;

        yield return new WaitForSeconds(4);

        while (texto.color.a > 0.1f)
        {
            // A rate of 3 × deltaTime fades faster than the slower fades elsewhere, and the loop
            // stops at alpha 0.1 because the approach never reaches zero.
            texto.color = Color.Lerp(texto.color, new Color(1, 1, 1, 0), 3 * Time.deltaTime);
            yield return null;
        }
        texto.gameObject.SetActive(false);
    }
    
   
    
}
