/*
 * Shotgun shell pickup that reloads the Escopeta found at Awake. It can be taken only while an
 * unloaded Escopeta is the weapon in hand, and it is then deactivated.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class Cartucho : Objeto
{
    private Escopeta escopeta;

    private Rigidbody body;
    private BoxCollider box_collider;

    protected override void Awake()
    {
        base.Awake();

        escopeta = FindObjectOfType<Escopeta>();

        body = GetComponent<Rigidbody>();
        box_collider = GetComponent<BoxCollider>();

    }

    protected override void Start()
    {
        base.Start();
        asignar_accion(Accion.Agarrar);
    }

    public override void accion_general()
    {
        if (Cartera.cartera.contiene_arma())
        {
            // With a loaded shotgun, or with any other weapon in hand, the shell stays where it
            // is.
            if (Cartera.cartera.arma_en_mano is Escopeta)
            {
                if (!Cartera.cartera.arma_en_mano.cargada)
                    agarrar_cartucho();
            }

        }
    }

    private void agarrar_cartucho()
    {
        MasterAudio.PlaySound("shotgun_reload");

        escopeta.asignar_cartucho();

        // Deactivating the shell takes it out of play.
        gameObject.SetActive(false);
    }


}
