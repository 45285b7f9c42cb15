/*
 * A pointer press calls SwitchStandUp on the shared PlayerMovement instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_Agacharse : MonoBehaviour, IPointerDownHandler
{
    public Sprite[] iconos;

    public void OnPointerDown(PointerEventData eventData)
    {
        PlayerMovement.instance.SwitchStandUp();
    }
}
