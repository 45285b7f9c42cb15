/*
 * Player trigger volume for a FastHidding spot. Entering or leaving sets canHide and passes the
 * new state to the linked FastHidding, which assigns hidding in its Start. OnHide and OnEndHide
 * switch this collider off and on.
 */
using UnityEngine;

public class FastHiddingTrigger : MonoBehaviour
{
    public bool canHide;
    [HideInInspector]
    public FastHidding hidding;


    /// <summary>
    /// Only the player raises these events.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (!other.gameObject.CompareTag("Jugador")) return;
        canHide = true;
        hidding.OnChangeHideState(true);
    }
    private void OnTriggerExit(Collider other)
    {
        if (!other.gameObject.CompareTag("Jugador")) return;
        canHide = false;
        hidding.OnChangeHideState(false);
    }

    public void OnHide()
    {
        GetComponent<Collider>().enabled = false;
    }

   public void OnEndHide()
    {
        GetComponent<Collider>().enabled = true;
    }
}
