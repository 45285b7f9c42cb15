/*
 * A touch button that fires the held weapon, and does nothing when no weapon is held.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Disparar : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        if (Cartera.cartera.arma_en_mano != null)
            Cartera.cartera.arma_en_mano.disparar();
    }
}
