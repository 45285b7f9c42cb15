/*
 * A pointer press starts Exterior.Saltar as a coroutine owned by the Exterior object, so that
 * coroutine stops with Exterior, not with this button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_Saltar : MonoBehaviour, IPointerDownHandler
{
    private Exterior exterior;

    private void Awake()
    {
        exterior = FindObjectOfType<Exterior>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        exterior.StartCoroutine(exterior.Saltar());
    }
}
