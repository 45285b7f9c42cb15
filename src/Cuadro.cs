/*
 * Painting that can be smashed without any tool. Breaking it swaps the intact child for the broken
 * one and sets ya_esta_roto.
 */
using UnityEngine;

using DarkTonic.MasterAudio;

public class Cuadro : Elemento {

    GameObject cuadro_sano, cuadro_roto;
    [HideInInspector]
    public bool ya_esta_roto;

    protected override void Awake() {
        base.Awake();
        cuadro_sano = transform.GetChild(0).gameObject;
        cuadro_roto = transform.GetChild(1).gameObject;
    }

    protected override void Start() {
        base.Start();
        cuadro_roto.SetActive(false);
        // Romper is assigned once here rather than every frame, so it stays available until romper
        // replaces it with SinAccion.
        asignar_accion(Accion.Romper);
    }

    public override void accion_general() {
        romper();
    }

    void romper() {
        cuadro_sano.SetActive(false);
        cuadro_roto.SetActive(true);
        asignar_accion(Accion.SinAccion);
        ya_esta_roto = true;
        // The sound plays at a fixed position that does not follow the transform afterwards.
        MasterAudio.PlaySound3DAtVector3("break_painting", transform.position);
    }
}
