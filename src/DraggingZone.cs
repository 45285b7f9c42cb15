/*
 * Forwards UI drag events on this object to the SimpleCamController singleton as orbit start,
 * per-drag pointer delta and orbit finish.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DraggingZone : MonoBehaviour, IDragHandler, IEventSystemHandler, IEndDragHandler, IBeginDragHandler
{
    public void OnDrag(PointerEventData eventData)
    {
        SimpleCamController.instance.DoOrbit(eventData.delta);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        SimpleCamController.instance.OnStartOrbit(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        SimpleCamController.instance.OnFinishOrbit(eventData.delta);
    }
}
