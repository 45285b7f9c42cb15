/*
 * Heater whose first child emits steam and whose second child is a hazard zone. With a Martillo
 * held it offers Romper, and the action stops both.
 */
using UnityEngine;

using DarkTonic.MasterAudio;

public class Calefon : Elemento {

    ParticleSystem vapor;
    GameObject zona_mortal;

    protected override void Awake() {
        base.Awake();
        // The child order matters: index 0 must hold the ParticleSystem and index 1 the zone.
        vapor = transform.GetChild(0).GetComponent<ParticleSystem>();
        zona_mortal = transform.GetChild(1).gameObject;
    }

    void Update() {
        if (Cartera.cartera.contiene<Martillo>()) {
            asignar_accion(Accion.Romper);
        } else {
            asignar_accion(Accion.SinAccion);
        }
    }

    public override void accion_general() {
        vapor.Stop();
        zona_mortal.SetActive(false);
    }
}
