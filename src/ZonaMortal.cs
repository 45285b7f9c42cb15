/*
 * Checks whether a collider entering the trigger carries the Jugador tag.
 */
using UnityEngine;

public class ZonaMortal : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Jugador"))
        {
            
        }
    }
}
