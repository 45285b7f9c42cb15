/*
 * Blowgun that can be taken only once its espejo is broken, is loaded when a Dardo calls
 * asignar_dardo, and fires that dart as a physics projectile. asignar_dardo parents the dart and
 * sets cargada; disparar detaches it, applies an impulse and clears both the dart reference and
 * cargada, so every shot needs a fresh dart.
 */
using UnityEngine;
using DarkTonic.MasterAudio;


public class Bambu : Arma
{
    public float fuerza = 20f;

    private Dardo dardo;
    public Espejo espejo;
    [HideInInspector]
    public float tiempoActualEnElUltimoDisparo;

    /// <summary>
    /// Equipping does nothing until espejo.ya_esta_roto; after that the bambu component from
    /// ObjetosEnMano becomes arma_en_mano.
    /// </summary>
    public override void accion_general()
    {
        if (espejo.ya_esta_roto)
        {
            base.accion_general();

            ObjetosEnMano.activar_elemento(ObjetosEnMano.bambu, "E_Bambu");
            Cartera.cartera.arma_en_mano = ObjetosEnMano.bambu.GetComponent<Bambu>();

        }

    }

    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        base.accion_secundaria(expulsarHaciaAdelante);
        Cartera.cartera.arma_en_mano = null;
    }

    void Update()
    {
        // Checked every frame so that Agarrar is offered as soon as the mirror breaks.
        if (espejo.ya_esta_roto)
        {
            asignar_accion(Accion.Agarrar);
        }
        else
        {
            asignar_accion(Accion.SinAccion);
        }


    }


    public override void disparar()
    {


        if (!cargada) return;

        // The dart is still a child here, so this offset and aim are in the blowgun's own space.
        dardo.transform.localPosition = new Vector3(0, 0, -0.15f);

        dardo.transform.forward = transform.forward;

        dardo.gameObject.SetActive(true);


        dardo.dardo_disparado = true;

        Rigidbody r_b = dardo.GetComponent<Rigidbody>();
        Collider box_c = dardo.GetComponent<Collider>();


        // Turns the held dart into a free physics body; continuous detection keeps a fast impulse
        // from passing through thin colliders.
        r_b.isKinematic = false;
        r_b.useGravity = true;
        r_b.collisionDetectionMode = CollisionDetectionMode.Continuous;
        r_b.AddForce(dardo.transform.forward * fuerza, ForceMode.Impulse);

        box_c.isTrigger = false;

        dardo.transform.parent = null;

        cargada = false;
        dardo = null;
        tiempoActualEnElUltimoDisparo = Time.time;

        MasterAudio.PlaySound("blowgun_shoot");
    }

    public void asignar_dardo(Dardo dardo)
    {
        this.dardo = dardo;
        dardo.transform.parent = transform;
        cargada = true;
    }

}
