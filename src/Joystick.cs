using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick. This object is the knob: dragging moves it within radio of the centre, and
/// PlayerMovement reads its localPosition. Releasing or Reset returns it to the centre.
/// </summary>
public class Joystick : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public static Joystick instance;
    public float radio = 65f;

    private void Awake()
    {
        instance = this;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.localPosition = Vector3.ClampMagnitude(transform.localPosition + (Vector3)eventData.delta, radio);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Reset();
    }

    public void Reset()
    {
        transform.localPosition = Vector3.zero;
    }
}
