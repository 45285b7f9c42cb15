/*
 * Enables the AudioSource on this object or a parent when a Jugador-tagged collider enters the
 * trigger, and disables it when one leaves.
 */
using UnityEngine;

public class ZonaPerro : MonoBehaviour
{
    private AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Jugador"))
        {
            audioSource.enabled = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.CompareTag("Jugador"))
        {
            audioSource.enabled = false;
        }
    }
}
