/*
 * Wooden box that only becomes grabbable once the linked Baul is open. Morza later seats it with
 * inmovilizar and colocar, then breaks it with explotar and trigger(false).
 */
using UnityEngine;

using DarkTonic.MasterAudio;

public class CajaDeMadera : Objeto {

    /// <summary>
    /// Rigidbodies of the breakable pieces; explotar turns them from kinematic into falling bodies.
    /// </summary>
    public Rigidbody[] trozos;
    public BoxCollider[] box_colliders;

    BoxCollider colider;
    Rigidbody body;
    public Baul baul;
    bool colocada;

    protected override void Awake() {
        base.Awake();
        body = GetComponent<Rigidbody>();
        colider = GetComponent<BoxCollider>();
    }

    public void colocar() {
        colocada = true;
        // Turning off this collider, together with colocada, keeps a seated box from being grabbed
        // again.
        colider.enabled = false;
    }

    /// <summary>
    /// Only the pieces are released here; the box's own Rigidbody and collider are left as they
    /// are.
    /// </summary>
    public void explotar() {
        for (int i = 0; i < trozos.Length; i++) {
            trozos[i].isKinematic = false;
            trozos[i].collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
            trozos[i].useGravity = true;
        }
        MasterAudio.PlaySound3DAtTransform("break_box", transform);
    }

    void Update() {
        if (baul.abierto && !colocada) {
            asignar_accion(Accion.Agarrar);
        } else  {
            asignar_accion(Accion.SinAccion);
        }
    }

    public void trigger(bool estado) {
        for (int i = 0; i < box_colliders.Length; i++) {
            box_colliders[i].isTrigger = estado;
        }
    }

    public void inmovilizar() {
        body.isKinematic = true;
        // Speculative detection is used because continuous dynamic detection is not supported on
        // kinematic bodies.
        body.collisionDetectionMode = CollisionDetectionMode.ContinuousSpeculative;
        body.useGravity = false;
    }

    public override void accion_general() {
        // Repeats the Update check, so a call made while the chest is still closed does nothing.
        if (baul.abierto) {
            base.accion_general();
            ObjetosEnMano.activar_elemento(ObjetosEnMano.caja_de_madera, "E_Caja");
        }
    }

    public override void accion_secundaria(bool expulsarHaciaAdelante) {
        base.accion_secundaria(expulsarHaciaAdelante);
    }
}
