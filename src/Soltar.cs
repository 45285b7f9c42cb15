/*
 * On a pointer press, if the Cartera holds anything, calls accion_secundaria(true) on its
 * contents; otherwise the press does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Soltar : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        if (Cartera.cartera.contiene_algo())
        {
            Cartera.cartera.obtener_contenido().accion_secundaria(true);
        }
    }
}
