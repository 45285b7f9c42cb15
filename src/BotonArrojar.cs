/*
 * Each frame, shows the button image and lets it receive pointer hits only while
 * Cartera.cartera.hueso_en_mano is not null. Pressing it calls
 * Controlador.controlador.soltar_objeto.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using UnityEngine.EventSystems;

public class BotonArrojar : MonoBehaviour, IPointerDownHandler
{

    private Image boton;
    private Camara camara_;
    // Use this for initialization
    void Awake()
    {
        boton = GetComponent<Image>();

        camara_ = FindObjectOfType<Camara>();
    }
	
    void Update()
    {
        if (Cartera.cartera.hueso_en_mano != null)
        {
            boton.enabled = true;
            boton.raycastTarget = true;
        }
        else
        {
            boton.enabled = false;
            boton.raycastTarget = false;
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        Controlador.controlador.soltar_objeto();
    }
}
