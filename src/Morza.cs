/*
 * Vise that works in two steps through the same action. The first use seats the held CajaDeMadera
 * in it; the second breaks the box, reveals the blue key child and emits noise.
 */
using UnityEngine;

using DarkTonic.MasterAudio;

public class Morza : Elemento {

    public CajaDeMadera caja_de_madera;
    public Vector3 caja_posicion;
    public Vector3 caja_rotacion;
    GameObject llave_azul;
    Animator animator;
    bool caja_colocada;

    protected override void Awake() {
        base.Awake();
        animator = GetComponent<Animator>();
        llave_azul = transform.GetChild(0).gameObject;
    }

    protected override void Start() {
        base.Start();
        llave_azul.SetActive(false);
    }

    void Update() {
        // Once the box is seated, Agarrar stays offered without the box in hand, so that the
        // second use can break it.
        if (Cartera.cartera.contiene<CajaDeMadera>() || caja_colocada) {
            asignar_accion(Accion.Agarrar);
        } else {
            asignar_accion(Accion.SinAccion);
        }
    }

    /// <summary>
    /// caja_colocada picks the step: false places the box, true breaks it.
    /// </summary>
    public override void accion_general() {
        if (caja_colocada) {
            romper_caja();
        } else {
            colocar_caja();
        }
    }

    void colocar_caja() {
        // The box was deactivated when picked up, so it must be reactivated before it can be
        // moved.
        caja_de_madera.gameObject.SetActive(true);
        caja_de_madera.transform.GetComponent<Collider>().isTrigger = true;
        caja_de_madera.asignar_accion(Accion.SinAccion);
        // Parenting first makes caja_posicion and caja_rotacion act as offsets relative to the
        // vise.
        caja_de_madera.transform.parent = transform;
        caja_de_madera.transform.localPosition = caja_posicion;
        caja_de_madera.transform.localEulerAngles = caja_rotacion;
        caja_de_madera.inmovilizar();
        caja_de_madera.colocar();
        // The hand and Cartera.cartera.objeto_en_mano are cleared directly rather than through a
        // drop, so the box is not thrown.
        ObjetosEnMano.vaciar_manos();
        Cartera.cartera.objeto_en_mano = null;
        caja_colocada = true;
    }

    void romper_caja() {
        caja_de_madera.explotar();
        llave_azul.SetActive(true);
        animator.Play("Cerrar");
        caja_colocada = false;
        // trigger(false) makes the box colliders solid again so the released pieces collide.
        caja_de_madera.trigger(false);
        // A noise level of 20 is twice the 10 a dropped heavy Objeto makes.
        MrMeatBehaviour.instance.AddNoise(transform.position, 20, NoiseType.emmited);
    }
}
