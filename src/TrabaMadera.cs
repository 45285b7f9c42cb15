/*
 * Caer turns the wooden bar into a falling physics body and plays the wood-breaking clip at half
 * volume at its position. It also adds one unlocked lock to PuertaFinal and logs the progress.
 */
using UnityEngine;

public class TrabaMadera : MonoBehaviour
{
    private Rigidbody rb;

    [HideInInspector] public int clavosSacados;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    public void Caer()
    {
        // Clearing isKinematic and enabling gravity hands the bar over to physics so it drops.
        rb.isKinematic = false;
        rb.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        rb.useGravity = true;
        AudioSource.PlayClipAtPoint(Sonidos.sonidos.madera_rompiendose, transform.position, 0.5f);
        PuertaFinal.puertaFinal.trabas_desbloqueadas++;
        AnalyticsManager.instance.OnProgressGameLocks("madera");
    }
}
