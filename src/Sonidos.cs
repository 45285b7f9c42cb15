/*
 * Holds audio clips assigned in the Inspector and publishes them through the static sonidos field,
 * which Awake sets so that the last instance to wake wins. Other scripts read clips from it;
 * TrabaMadera, for example, plays madera_rompiendose at its own position.
 */
using UnityEngine;

public class Sonidos : MonoBehaviour
{
    /// <summary>
    /// Null until Awake runs, so reading a clip through it earlier throws.
    /// </summary>
    public static Sonidos sonidos;

    public AudioClip agarrar_objeto;
    /// <summary>
    /// Array fields hold several clips under one name, unlike the single-clip fields around them.
    /// </summary>
    public AudioClip[] abrir_puerta;
    public AudioClip cerrar_puerta;
    public AudioClip[] caida_objeto;
    public AudioClip caida_botella;
    public AudioClip caida_al_agua;
    public AudioClip suelo_derrumbe;
    public AudioClip abrir_cajon;
    public AudioClip[] abrir_puerta_pequeña;
    public AudioClip escopeta_disparo;
    public AudioClip escopeta_recarga;
    public AudioClip baul_abrir;
    public AudioClip caja_rompiendose;
    public AudioClip madera_rompiendose;
    public AudioClip cortar;
    public AudioClip soplete;
    public AudioClip abrir_puerta_de_metal;
    public AudioClip desbloquear_candado;
    public AudioClip romper_vidrio;
    public AudioClip lanzar_dardo;
    public AudioClip arrastrando_cuerpo;
    public AudioClip atravesar_agujero;
    public AudioClip camara_beep_beep;
    public AudioClip destruir_camara;
    public AudioClip romper_pintura;
    public AudioClip arrastrar_mueble;
    public AudioClip cambio_de_hora;
    public AudioClip psicopata_grito;
    public AudioClip suspenso_3;
    public AudioClip abrir_puerta_2;
    public AudioClip[] piso_cruje;
    public AudioClip quitando_clavo;
    public AudioClip seleccionar;
    public AudioClip seleccionar_2;

    public AudioClip fallBody;
    public AudioClip angrySound;

    private void Awake()
    {
        Sonidos.sonidos = this;
    }
}
