/*
 * Each time the text is enabled, it turns white and shows the scene's hour text. When ObtenerHora
 * returns 5, it also appends the localized last_hour string.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_Hora : MonoBehaviour
{
    private TextMeshProUGUI texto;

    private void Awake()
    {
        // Awake runs before the first OnEnable, so texto is already set when OnEnable uses it.
        texto = GetComponent<TextMeshProUGUI>();
    }

    private void OnEnable()
    {
        string ultimaHora = "";
        if (EstadoEscena.estadoEscena.ObtenerHora() == 5)
        {
            ultimaHora = I2.Loc.LocalizationManager.GetTranslation("last_hour");
        }
        else
        {
            ultimaHora = string.Empty;
        }

        texto.color = Color.white;
        texto.text = EstadoEscena.estadoEscena.ObtenerHoraEnTexto() + ultimaHora;
    }
}
