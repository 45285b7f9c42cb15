/*
 * Turns a hook into a falling physics body when destruir is called. It counts the hook once toward
 * the final door's unlocked catches, reports it to analytics, and hides it three seconds later.
 */
using UnityEngine;
using DarkTonic.MasterAudio;


public class Gancho : MonoBehaviour {

    Rigidbody body;
    bool esta_roto = false;


	void Awake () {
        body = GetComponent<Rigidbody>();
	}

    public void destruir()
    {
        // The flag stops repeated calls from adding to the door's counter more than once.
        if (esta_roto)
            return;

        body.isKinematic = false;
        body.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        body.useGravity = true;
        
        esta_roto = true;
        PuertaFinal.puertaFinal.trabas_desbloqueadas += 1;
        AnalyticsManager.instance.OnProgressGameLocks("gancho");
        Invoke(nameof(desactivar), 3f);
    }

    void desactivar()
    {
        gameObject.SetActive(false);
    }
	
}
