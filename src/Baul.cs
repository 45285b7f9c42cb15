/*
 * Makes a chest openable while Cartera.cartera.contiene<LlaveOxidada>() is true, and sets the
 * abierto flag that CajaDeMadera checks before it can be picked up.
 */
using UnityEngine;

using DarkTonic.MasterAudio;

public class Baul : Elemento {

    Animator animator;
    [HideInInspector]
    public bool abierto;

    protected override void Awake() {
        base.Awake();
        animator = GetComponentInParent<Animator>();
    }

    void Update() {
        if (Cartera.cartera.contiene<LlaveOxidada>()) {
            asignar_accion(Accion.Agarrar);
        } else {
            asignar_accion(Accion.SinAccion);
        }
    }

    /// <summary>
    /// There is no guard, so every call replays the Abrir animation and the sound.
    /// </summary>
    public override void accion_general() {
        animator.Play("Abrir");
        MasterAudio.PlaySound3DAtTransformAndForget("open_box", transform);
        abierto = true;
    }
}
