/*
 * Surveillance camera that breaks with a Martillo. It swaps its intact model for the broken one,
 * turns off its hazard child and plays a short particle burst.
 */
using UnityEngine;

using DarkTonic.MasterAudio;

public class CamaraDeVigilancia : Elemento {

    GameObject zona_peligrosa, camara_sana, camara_rota;
    [HideInInspector]
    public bool rota;
    public ParticleSystem particulas;

    protected override void Awake() {
        base.Awake();
        // Children are read by index: 0 intact model, 1 broken model, 2 danger zone.
        camara_sana = transform.GetChild(0).gameObject;
        camara_rota = transform.GetChild(1).gameObject;
        zona_peligrosa = transform.GetChild(2).gameObject;
    }

    protected override void Start() {
        base.Start();
        camara_rota.SetActive(false);
    }

    void Update() {
        if (Cartera.cartera.contiene<Martillo>() && !rota) {
            asignar_accion(Accion.Romper);
        } else {
            asignar_accion(Accion.SinAccion);
        }
    }

    public override void accion_general() {
        romper();
    }

    /// <summary>
    /// Public, so it can be called without going through the action; it sets rota, which stops
    /// Update from offering Romper again.
    /// </summary>
    public void romper() {
        camara_sana.SetActive(false);
        camara_rota.SetActive(true);
        zona_peligrosa.SetActive(false);
        rota = true;
        particulas.gameObject.SetActive(true);
        particulas.Play();
        // Invoke finds the method by its name string, so renaming desactivar_particulas stops the
        // particles from being stopped.
        Invoke("desactivar_particulas", 0.8f);
        MasterAudio.PlaySound3DAtTransform("break_camera", transform);
    }

    void desactivar_particulas() {
        particulas.Stop();
    }
}
