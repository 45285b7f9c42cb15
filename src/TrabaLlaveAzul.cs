/*
 * Padlock lock opened with a LlaveAzul. Opening drops both the padlock and this object under
 * physics, adds one to PuertaFinal.puertaFinal.trabas_desbloqueadas, reports "llave_azul" and
 * hides the object after 3 s.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class TrabaLlaveAzul : Elemento {

    public Rigidbody candado;
    Rigidbody rb;
    bool abierto;

    protected override void Awake() {
        base.Awake();
        rb = GetComponent<Rigidbody>();
    }

    void Update() {
        if (Cartera.cartera.contiene<LlaveAzul>() && !abierto) {
            asignar_accion(Accion.Agarrar);
        } else {
            asignar_accion(Accion.SinAccion);
        }
    }

    public override void accion_general() {
        // The abierto flag keeps the counter and the analytics call from running twice.
        if (!abierto) {
            candado.isKinematic = false;
            candado.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
            candado.useGravity = true;
            rb.isKinematic = false;
            rb.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
            rb.useGravity = true;
            abierto = true;
            AnalyticsManager.instance.OnProgressGameLocks("llave_azul");
            MasterAudio.PlaySound3DFollowTransformAndForget("padlock", candado.transform);
            PuertaFinal.puertaFinal.trabas_desbloqueadas++;
            // Invoke finds the method by its name string, so renaming desactivar leaves the lock
            // visible.
            Invoke("desactivar", 3f);
        }
    }

    void desactivar() {
        gameObject.SetActive(false);
    }
}
