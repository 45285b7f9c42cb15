using UnityEngine;

/// <summary>
/// The game UI, reached through the static ui_canvas. The movement controls and the hidden-player
/// controls are two groups swapped by the state methods.
/// </summary>
public class UI_Canvas : MonoBehaviour
{
    public static UI_Canvas ui_canvas;

    public GameObject cartel_configuracion;
    public GameObject cartel_fin;
    public GameObject desvanecer;
    public GameObject esconderse;
    public GameObject hora;
    public GameObject pantalla_negra;
    public GameObject parpado;
    public GameObject punto;
    public GameObject sangre;
    public GameObject sangreEstatica;

    [Header("Controles")]
    public GameObject ui_movimiento;
    public GameObject ui_escondido;

    private void Awake()
    {
        ui_canvas = this;
    }

    public void estado_ui_de_movimiento(bool estado)
    {
        ui_movimiento.SetActive(estado);
    }

    /// <summary>
    /// While hidden, the movement controls give way to the hidden-player controls.
    /// </summary>
    public void estado_ui_escondido(bool escondido)
    {
        ui_movimiento.SetActive(!escondido);
        ui_escondido.SetActive(escondido);
    }
}
