/*
 * Handle for drawers, doors and passages that opens only once. Its first child, if present, is an
 * Elemento held in SinAccion until opening makes it grabbable. Each tipo plays its own sound at
 * its own volume.
 */
using UnityEngine;

using DarkTonic.MasterAudio;

public class Tirador : Elemento {

    public enum Tipo { Cajon, Puerta, Pasadiso, Otro }

    public Tipo tipo;
    Animator animator;
    bool esta_abierto;
    Elemento objeto_guardado;

    protected override void Awake() {
        base.Awake();
        animator = GetComponent<Animator>();
        // Falls back to the parent's Animator so the handle can sit on a child of the animated
        // object.
        if (animator == null) {
            animator = GetComponentInParent<Animator>();
        }
    }

    protected override void Start() {
        base.Start();
        asignar_accion(Accion.Agarrar);
        if (transform.childCount > 0) {
            // A handle with children needs an Elemento on its first child, because asignar_accion
            // is called on it right away.
            objeto_guardado = transform.GetChild(0).GetComponent<Elemento>();
            objeto_guardado.asignar_accion(Accion.SinAccion);
        }
    }

    public override void accion_general() {
        if (!esta_abierto) {
            abrir();
        }
    }

    void abrir() {
        if (objeto_guardado != null) {
            objeto_guardado.asignar_accion(Accion.Agarrar);
        }
        animator.Play("Abrir");
        esta_abierto = true;
        // SinAccion also moves the handle to the RealTimeLight layer through asignar_accion.
        asignar_accion(Accion.SinAccion);
        switch (tipo) {
            case Tipo.Cajon:
                AudioSource.PlayClipAtPoint(Sonidos.sonidos.abrir_cajon, transform.position, 0.5f);
                break;
            case Tipo.Puerta:
                // The integer Random.Range excludes its maximum, so any clip index from 0 to
                // Length − 1 can be picked.
                AudioSource.PlayClipAtPoint(Sonidos.sonidos.abrir_puerta_pequeña[Random.Range(0, Sonidos.sonidos.abrir_puerta_pequeña.Length)], transform.position, 0.4f);
                break;
            case Tipo.Pasadiso:
                AudioSource.PlayClipAtPoint(Sonidos.sonidos.arrastrar_mueble, transform.position, 0.15f);
                break;
            default:
                break;
        }
    }
}
