using UnityEngine;

using DarkTonic.MasterAudio;

/// <summary>
/// Lever cut with a Pinza that clears Pasadiso.con_electricidad on the linked passage.
/// </summary>
public class CortadorDeElectricidad : Elemento {

    public Pasadiso pasadiso;
    Animator animator;
    bool cortado;

    protected override void Awake() {
        base.Awake();
        animator = GetComponentInParent<Animator>();
    }

    void Update() {
        // The action is offered whenever a Pinza is held; each call plays Cortar again and sets
        // the flag again.
        if (Cartera.cartera.contiene<Pinza>()) {
            asignar_accion(Accion.Cortar);
        } else {
            asignar_accion(Accion.SinAccion);
        }
    }

    public override void accion_general() {
        cortar();
    }

    void cortar() {
        animator.Play("Cortar");
        pasadiso.con_electricidad = false;
        cortado = true;
    }
}
