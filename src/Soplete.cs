/*
 * A blowtorch pickup that stays kinematic in place until the bamboo is fired near it. While it has
 * not moved, each Update checks whether Bambu fired within the last second; if so, and no check is
 * running, Comprobar frees the body, waits 3 s, and keeps it free only if it ended more than 1
 * unit from its start. Otherwise the body returns to kinematic. Once moved, it offers Agarrar, and
 * taking it shows the held torch with E_Soplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Soplete : Objeto
{
    private Vector3 posicion_inicial;

    private Rigidbody rig;
    private Bambu bambu;
    private bool movido;
    private Coroutine comprobar;

    protected override void Awake()
    {
        base.Awake();
        rig = GetComponent<Rigidbody>();
    }

    protected override void Start()
    {
        base.Start();
        posicion_inicial = transform.position;
        rig.isKinematic = true;
        rig.collisionDetectionMode = CollisionDetectionMode.ContinuousSpeculative;
        // This depends on ObjetosEnMano.Awake having already filled its static fields.
        bambu = ObjetosEnMano.bambu.GetComponent<Bambu>();
    }

    private IEnumerator Comprobar()
    {
        rig.isKinematic = false;
        rig.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;

        yield return new WaitForSeconds(3f);

        if (Vector3.Distance(transform.position, posicion_inicial) > 1f)
        {
            movido = true;
        }
        else
        {
            movido = false;
            rig.isKinematic = true;
            rig.collisionDetectionMode = CollisionDetectionMode.ContinuousSpeculative;
        }

        // Clearing the handle lets a later shot start a new check.
        comprobar = null;
    }

    private void Update()
    {
        if (movido)
        {
            asignar_accion(Accion.Agarrar, true);
        }
        else
        {
            asignar_accion(Accion.SinAccion, true);
            // The > 0 test excludes the default before any shot. For a shot at 10.0 s, an Update
            // at 10.4 s starts a check, and if the torch is 1.3 units away at 13.4 s it counts as
            // moved.
            if (bambu.tiempoActualEnElUltimoDisparo > 0 && Time.time - bambu.tiempoActualEnElUltimoDisparo < 1f &&
                comprobar == null)
            {
                comprobar = StartCoroutine(Comprobar());
            }
        }
    }

    public override void accion_general()
    {
        base.accion_general();
        ObjetosEnMano.activar_elemento(ObjetosEnMano.soplete, "E_Soplete");
    }

    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        base.accion_secundaria(expulsarHaciaAdelante);
    }
}
