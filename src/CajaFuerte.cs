/*
 * Safe whose collider is enabled only while a Codigo is held, the Espejo is broken and the safe is
 * still closed, so it can only be targeted then. Opening it sets abierta, which LlaveRoja reads to
 * become grabbable.
 */
using UnityEngine;

using DarkTonic.MasterAudio;

public class CajaFuerte : Elemento {

    public Espejo espejo;
    Animator animator;
    Collider coll;
    [HideInInspector]
    public bool abierta;

    protected override void Awake() {
        base.Awake();
        animator = GetComponentInParent<Animator>();
        coll = GetComponent<Collider>();
    }

    void Update() {
        if (Cartera.cartera.contiene<Codigo>() && espejo.ya_esta_roto && !abierta) {
            // The collider is switched every frame together with the action, so it cannot be hit
            // once abierta is set.
            coll.enabled = true;
            asignar_accion(Accion.Agarrar);
        } else {
            coll.enabled = false;
            asignar_accion(Accion.SinAccion);
        }
    }

    public override void accion_general() {
        if (espejo.ya_esta_roto) {
            abierta = true;
            animator.Play("Abrir");
            coll.enabled = false;
            MasterAudio.PlaySound3DAtTransform("open_metal_door", transform);
        }
    }
}
