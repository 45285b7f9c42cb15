/*
 * Makes a fuse box cuttable only with a Pinza after the sibling Inestable has fallen. One cut
 * plays its animation and calls TrabaElectricidad.Cortar1, which is one of the two cuts that lock
 * needs.
 */
using UnityEngine;

using DarkTonic.MasterAudio;

public class CajaDeFusibles : Elemento {

    TrabaElectricidad visor;
    Animator animator;
    bool cortado;
    Inestable inestable;

    protected override void Awake() {
        base.Awake();
        // This takes the first TrabaElectricidad found in the scene, so this link assumes only one
        // exists.
        visor = FindObjectOfType<TrabaElectricidad>();
        animator = GetComponentInParent<Animator>();
        // The Inestable is looked up among the parent's children, so this object must have a
        // parent.
        inestable = transform.parent.GetComponentInChildren<Inestable>();
    }

    void Update() {
        if (Cartera.cartera.contiene<Pinza>() && inestable.caido && !cortado) {
            asignar_accion(Accion.Cortar);
        } else {
            asignar_accion(Accion.SinAccion);
        }
    }

    public override void accion_general() {
        if (!cortado) {
            animator.Play("Cortar");
            visor.Cortar1();
            MasterAudio.PlaySound3DAtTransform("cut", transform);
            cortado = true;
        }
    }
}
