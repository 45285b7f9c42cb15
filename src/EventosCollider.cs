/*
 * Event hook that turns the referenced collider from a trigger into a solid collider.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class EventosCollider : MonoBehaviour
{
    public Collider collider;
    public void desactivar_is_trigger()
    {
        collider.isTrigger = false;
    }
}
