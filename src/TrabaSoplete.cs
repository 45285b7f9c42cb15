/*
 * A pipe lock that is cut with the blowtorch. It offers Cortar while the Cartera holds a Soplete
 * and the pipe is still whole. accion_general starts cortar_caño unless one is already running.
 * That routine plays the C_Soplete hand animation and torch sound, waits 1 s, swaps the intact
 * pipe for two cut pieces, adds one unlocked lock to PuertaFinal, logs progress, and plays
 * S_Soplete.
 */
using DarkTonic.MasterAudio;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrabaSoplete : Elemento
{
    private Jugador jugador;
    public GameObject caño_sano;
    public GameObject caño_cortado_1;
    public GameObject caño_cortado_2;

    /// <summary>
    /// en_proceso blocks a second start during the 1 s wait, and cortado withdraws the Cortar offer
    /// afterwards.
    /// </summary>
    private bool en_proceso;
    private bool cortado;
    private Coroutine bajarGradualmente;

    protected override void Awake()
    {
        base.Awake();
        jugador = FindObjectOfType<Jugador>();
    }

    protected override void Start()
    {
        base.Start();
        // The cut pieces start hidden, so only the intact pipe shows until the cut.
        caño_cortado_1.SetActive(false);
        caño_cortado_2.SetActive(false);
    }

    private void Update()
    {
        if (Cartera.cartera.contiene<Soplete>() && !cortado)
        {
            asignar_accion(Accion.Cortar, true);
        }
        else
        {
            asignar_accion(Accion.SinAccion, true);
        }
    }

    public override void accion_general()
    {
        if (!en_proceso)
        {
            StartCoroutine(cortar_caño());
        }
    }

    private IEnumerator cortar_caño()
    {
        en_proceso = true;
        ObjetosEnMano.activar_elemento(ObjetosEnMano.soplete, "C_Soplete");
        MasterAudio.PlaySound3DAtTransform("blowtorch", transform);
        yield return new WaitForSeconds(1);
        caño_sano.SetActive(false);
        caño_cortado_1.SetActive(true);
        caño_cortado_2.SetActive(true);
        en_proceso = false;
        cortado = true;
        PuertaFinal.puertaFinal.trabas_desbloqueadas++;
        AnalyticsManager.instance.OnProgressGameLocks("soplete");
        ObjetosEnMano.activar_elemento(ObjetosEnMano.soplete, "S_Soplete");
    }
}
