using TMPro;
using UnityEngine;

/// <summary>
/// A text translated by LanguageManager from its key.
/// </summary>
public class UI_Traducir : MonoBehaviour
{
    public string key;

    public void InicializarTexto()
    {
        ElementoTraducido elemento = LanguageManager.instance.ObtenerTraduccion(key);
        if (elemento != null)
        {
            GetComponent<TextMeshProUGUI>().text = elemento.traduccion;
        }
    }
}
