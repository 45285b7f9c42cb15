/*
 * Mirror that shatters into its glass Rigidbodies when a Martillo is held. Its ya_esta_roto flag
 * is one of the conditions for CajaFuerte.
 */
using UnityEngine;

using DarkTonic.MasterAudio;

public class Espejo : Elemento {

    public Rigidbody[] vidrios;
    AudioSource fuente_de_sonido;
    BoxCollider box_collider;
    bool es_rompible;
    [HideInInspector]
    public bool ya_esta_roto;

    protected override void Awake() {
        base.Awake();
        box_collider = GetComponent<BoxCollider>();
    }

    protected override void Start() {
        base.Start();
    }

    void Update() {
        if (Cartera.cartera.contiene<Martillo>() && !ya_esta_roto) {
            asignar_accion(Accion.Romper);
        } else {
            asignar_accion(Accion.SinAccion);
        }
    }

    public override void accion_general() {
        // The guard makes a second call do nothing, so shards are not pushed twice and the sound
        // is not replayed.
        if (ya_esta_roto) return;

        for (int i = 0; i < vidrios.Length; i++) {
            vidrios[i].isKinematic = false;
            vidrios[i].collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
            vidrios[i].useGravity = true;
            // Shards spin randomly on x and y in -1..1 but always at -3 around z.
            vidrios[i].angularVelocity = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), -3f);
        }
        if (fuente_de_sonido != null) fuente_de_sonido.Play();
        // Disabling the collider stops the mirror from blocking or being targeted after it breaks.
        box_collider.enabled = false;
        ya_esta_roto = true;
        MasterAudio.PlaySound3DAtTransform("break_mirror", transform);
    }
}
