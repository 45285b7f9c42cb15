/*
 * Drives the final door. Lock components raise trabas_desbloqueadas, and once it equals the count
 * that trabas_a_desbloquear requires for the difficulty, Update offers Agarrar. accion_general
 * then opens the door once. Opening plays Abrir, attaches two lock objects to the door, empties
 * the hands, starts the final camera, plays sounds, freezes player movement and the movement UI,
 * and stops the first playlist. Five seconds later it swaps the room door from open to closed.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class PuertaFinal : Elemento
{
    /// <summary>
    /// Set in Awake, so the last instance to wake wins. The lock classes increment the count
    /// through this field.
    /// </summary>
    public static PuertaFinal puertaFinal;

    public int trabas_desbloqueadas;
    [HideInInspector] public bool abierta;
    private CamaraFinal camara_final;
    public GameObject mujer_en_la_cama;
    private Animator animator;
    private BoxCollider box_collider;
    public GameObject traba_con_electricidad;
    public GameObject candado_rojo;
    public GameObject psicopataFinal;
    public GameObject puertaDeSalaAbierta;
    public GameObject puertaDeSalaCerrada;

    protected override void Awake()
    {
        base.Awake();
        puertaFinal = this;
        camara_final = FindObjectOfType<CamaraFinal>();
        animator = GetComponent<Animator>();
    }

    public override void accion_general()
    {
        base.accion_general();
        // The abierta flag makes the opening sequence run only once.
        if (trabas_desbloqueadas == trabas_a_desbloquear() && !abierta)
        {
            abrir();
        }
    }

    private void Update()
    {
        if (trabas_desbloqueadas == trabas_a_desbloquear())
        {
            asignar_accion(Accion.Agarrar, true);
        }
        else
        {
            asignar_accion(Accion.SinAccion, false);
        }
    }

    private void abrir()
    {
        abierta = true;
        animator.Play("Abrir");
        // Parenting makes both lock objects follow the door's transform while Abrir plays.
        traba_con_electricidad.transform.parent = transform;
        candado_rojo.transform.parent = transform;

        //Vaciar manos
        ObjetosEnMano.vaciar_manos();

        camara_final.Final();

        MasterAudio.PlaySound3DAtVector3("open_metal_door", transform.position);

        MasterAudio.PlaySound("suspenso3");
        FindObjectOfType<Jugador>().movimiento_estado(false);
        UI_Canvas.ui_canvas.estado_ui_de_movimiento(false);
        UI_Canvas.ui_canvas.punto.SetActive(false);
        PlaylistController.Instances[0].StopPlaylist(false);

        // Requires preparar_puerta to keep this exact name, because Invoke looks it up by string.
        Invoke("preparar_puerta", 5f);
    }

    private void preparar_puerta()
    {
        puertaDeSalaAbierta.SetActive(false);
        puertaDeSalaCerrada.SetActive(true);
    }

    /// <summary>
    /// For example, Normal with bloqueosAdicionales gives 4 + 1 = 5, Facil without it gives 3, and
    /// Extrema is always 6 whatever the flag. Any difficulty not listed yields -1.
    /// </summary>
    public int trabas_a_desbloquear()
    {
        int mod = EstadoJuego.estadoJuego.bloqueosAdicionales ? 1 : 0;
        switch (EstadoJuego.estadoJuego.dificultad)
        {
            case EstadoJuego.Dificultad.Facil:
                return  3 + mod;
            case EstadoJuego.Dificultad.Normal:
                return  4 + mod;
            case EstadoJuego.Dificultad.Fantasma:
            case EstadoJuego.Dificultad.Dificil:
                return  5 + mod;
            case EstadoJuego.Dificultad.Extrema:
                return  6;
        }

        return -1;
    }
}
