/*
 * A touch button that drops the held item through Controlador's soltar_objeto.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DejarCaer : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        Controlador.controlador.soltar_objeto();
    }
}
