/*
 * Dart that is both a pickup for the Bambu and its projectile. Picking it up hands it to
 * bambu.asignar_dardo and hides it; Bambu.disparar shows it again and sets dardo_disparado, and
 * only after that do its collisions count. A hit on a Hueso-tagged object notifies MrMeatBehaviour
 * and sticks the dart to it.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class Dardo : Objeto
{
    public Bambu bambu;
    private Rigidbody rigidbody;
    private BoxCollider box_collider;

    [HideInInspector]
    public bool dardo_disparado;

    protected override void Awake()
    {
        base.Awake();

        rigidbody = GetComponent<Rigidbody>();
        box_collider = GetComponent<BoxCollider>();

    }

    protected override void Start()
    {
        base.Start();
        asignar_accion(Accion.Agarrar);
    }

    public override void accion_general()
    {
        if (Cartera.cartera.contiene_arma() && Cartera.cartera.arma_en_mano is Bambu && !Cartera.cartera.arma_en_mano.cargada)
        {
            agarrar_dardo();
        }
    }

    void Update()
    {
        // The same condition as accion_general, checked every frame, so Agarrar is offered only
        // while an unloaded Bambu is in hand.
        if (Cartera.cartera.contiene_arma() && Cartera.cartera.arma_en_mano is Bambu && !Cartera.cartera.arma_en_mano.cargada)
        {
            asignar_accion(Accion.Agarrar);
        }
        else
        {
            asignar_accion(Accion.SinAccion);
        }


    }

    private void agarrar_dardo()
    {
        bambu.asignar_dardo(this);

        // Cleared so that a picked-up dart ignores collisions until disparar sets the flag again.
        dardo_disparado = false;

        gameObject.SetActive(false);
        MasterAudio.PlaySound("take_item");
    }

    void OnCollisionEnter(Collision coll)
    {
        if (!dardo_disparado) return;

        dardo_colisiono(coll);
    }

    void dardo_colisiono(Collision coll)
    {

        // Any other hit keeps the dart loose but cuts its velocity to a fifth, for example from 10
        // to 2.
        if (coll.gameObject.tag.Equals("Hueso"))
        {
            MrMeatBehaviour.instance.OnShootTranquilizer(coll.transform);
            // Kinematic and trigger together stop physics, so the dart stays fixed on the object
            // it is parented to.
            rigidbody.isKinematic = true;
            box_collider.isTrigger = true;
            transform.parent = coll.gameObject.transform;
            MasterAudio.PlaySound3DAtVector3("cut", transform.position);
        }
        else
            rigidbody.velocity *= 0.2f;
    }

}
