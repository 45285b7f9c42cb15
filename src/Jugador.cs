/*
 * Controls the player's death and respawn cycle plus a few movement helpers. Morir freezes control
 * and turns the camera toward MrMeatBehaviour. OnHitMoment plays the scream, drops held items and
 * starts the ragdoll. EndRagdoll then advances the hour and either ends the game when EstadoEscena
 * reports no lives or, after analytics and ads, respawns the player with the wake-up animation.
 * movimiento_estado toggles PlayerMovement and SimpleCamController together, and the muerto flag
 * keeps SmoothMove from giving control back while dead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using I2.Loc;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class Jugador : MonoBehaviour
{
    public enum IniciarEn
    {
        Sotano,
        EncerradoEnLaSala
    }

    public IniciarEn iniciar_en;
    public Transform respawnTransform;
    public Transform deadTransform;
    public Camera cam;
    [HideInInspector]
    public bool en_el_aire;


    Coroutine mover;

    public Animator camara_animator;

    float gravedad_fuerza = 9f;

    [HideInInspector]
    public bool muerto = false;
    bool gravedad;


    public FastHidding currentFastHidding;

    /// <summary>
    /// True only while the player is in a FastHidding spot that reports itself hidden; with no spot
    /// set it is false.
    /// </summary>
    public bool playerIsHidden
    {
        get {
            if (currentFastHidding != null && currentFastHidding.hidden)
                return true;
            else
                 return false;

        }
    }

    /// <summary>
    /// Same check as playerIsHidden, but against the spot's hiddenToEnemie flag.
    /// </summary>
    public bool playerIsHiddenFromEnemie
    {
        get {
            if (currentFastHidding != null && currentFastHidding.hiddenToEnemie)
                return true;
            else
                 return false;

        }
    }

    Parpadeo parpadeo;
    AudioSource audioSource;



    public GameObject paquete_animacion_final;

    public PlayerRagDoll ragdoll;

    public Transform feetPosition;

    // Use this for initialization
    void Awake()
    {
        
        parpadeo = FindObjectOfType<Parpadeo>();
    }

    // Update is called once per frame
    void Update()
    {
        // When gravedad is on, the body sinks 9 units per second, about 0.15 per frame at 60 fps.
        if (gravedad)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + (-gravedad_fuerza * Time.deltaTime), transform.position.z);
        }

            
    }

    void sonido_hora()
    {
        MasterAudio.PlaySound("new_hour");
    }

    public void SetFastHidding(FastHidding fHide)
    {
        currentFastHidding = fHide;
    }

    void desactivar_hora()
    {
        UI_Canvas.ui_canvas.hora.SetActive(false);
    }


    public void Morir(bool atacado = false)
    {
        // Input and look are disabled before the camera turns toward MrMeatBehaviour; muerto is
        // set last.
        movimiento_estado(false);
        SimpleCamController.instance.LookMrMeat();
        UI_Canvas.ui_canvas.estado_ui_de_movimiento(false);
        muerto = true;
    }

    public void OnHitMoment()
    {
        MasterAudio.PlaySound("player_scream");

        if (VariablesGlobales.blood)                                                                                        //Si la sangre esta activada
        {
            UI_Canvas.ui_canvas.sangre.SetActive(true);
        }

        // Hands are emptied and the held object is released before the ragdoll takes over.
        ObjetosEnMano.vaciar_manos();                               //Vaciar manos

        Controlador.controlador.soltar_objeto();

        ragdoll.OnDie(DieReason.MRMEAT);
    }

    public void EndRagdoll()
    {
        StartCoroutine("OnEndRadgoll");
    }
    public IEnumerator OnEndRadgoll()
    {
        // The hour advances before the lives check, so the death that uses up the last life leads
        // to PerderElJuego after 2 seconds instead of a respawn after 3.5.
        EstadoEscena.estadoEscena.SumarHora();

        if (EstadoEscena.estadoEscena.SinVidas())
        {
            yield return new WaitForSeconds(2.0f);

            
            StartCoroutine(nameof(PerderElJuego));
            yield break;
        }

        yield return new WaitForSeconds(3.5f);

        AnalyticsManager.instance.OnDayOver();
        AdsManager.instance.CheckAd(PlacementName.DAYOVER);

        StartCoroutine(ResucitarEncerrado());
    }

    IEnumerator ResucitarEncerrado()
    {
        SimpleCamController.instance.transform.parent = null;                 //Desparentar cámara

        ragdoll.RestoreRagDoll();

        muerto = false;


        
        UI_Canvas.ui_canvas.hora.SetActive(true);

        MrMeatBehaviour.instance.ResetMrMeat();

        // Cancelling any pending hide first keeps the hour display up a full 4 seconds from this
        // respawn, with the chime at 1.2 seconds.
        CancelInvoke(nameof(desactivar_hora));
        Invoke(nameof(sonido_hora), 1.2f);
        Invoke(nameof(desactivar_hora), 4f);
        
        
        MrMeatBehaviour.instance.ResetMrMeat();


        InitializePlayerOnRespawnZone();

        //ANIMACIÓN DE INICIO
        UI_Canvas.ui_canvas.sangre.SetActive(false);
        if (VariablesGlobales.blood)                                                                                        //Si la sangre esta activada
            UI_Canvas.ui_canvas.sangreEstatica.SetActive(true);                                                             //Activar sangre estática

        // Zeroing the child's rotation and rebinding the animator lets Examinar start from the
        // same pose on every respawn.
        camara_animator.transform.GetChild(0).localEulerAngles = Vector3.zero;                                              //Reseteamos la rotación del hijo
        camara_animator.enabled = true;                                                                                     //Activamos el animador
        camara_animator.Rebind();
        camara_animator.Play("Examinar");                                                                                   //Reproducimos examinar

        // Waits for the Parpadeo2 coroutine on the Parpadeo component to finish before counting
        // the further 2.5 seconds.
        yield return parpadeo.StartCoroutine("Parpadeo2");                                           //Esperamos a que el jugador despierte

        yield return new WaitForSeconds(2.5f);                                          //Esperamos a que termine

        // Passes the animated end orientation to the camera controller, so free looking resumes
        // from where the animation left the view.
        SimpleCamController.instance.OnFixEuler(camara_animator.transform.parent.eulerAngles);

        UI_Canvas.ui_canvas.estado_ui_de_movimiento(true);                              //Activar UI de movimiento

        movimiento_estado(true);                                                        //Devolvemos el control
    }


    /// <summary>
    /// Places the body at respawnTransform, stands the player up, then copies eyesTrans onto the
    /// camera. InitializePlayerOnDeadZone repeats these steps for deadTransform.
    /// </summary>
    public void InitializePlayerOnRespawnZone()
    {
        transform.position = respawnTransform.position;
        transform.forward = respawnTransform.forward;

        PlayerMovement.instance.UpdateStandUp(true);

        SimpleCamController.instance.transform.position = PlayerMovement.instance.eyesTrans.position;
        SimpleCamController.instance.transform.forward = PlayerMovement.instance.eyesTrans.forward;

    }

    public void InitializePlayerOnDeadZone()
    {
        transform.position = deadTransform.position;
        transform.forward = deadTransform.forward;

        PlayerMovement.instance.UpdateStandUp(true);

        SimpleCamController.instance.transform.position = PlayerMovement.instance.eyesTrans.position;
        SimpleCamController.instance.transform.forward = PlayerMovement.instance.eyesTrans.forward;
    }

    /// <summary>
    /// Game-over sequence: it hides MrMeatBehaviour's object, moves the player to deadTransform and
    /// shows the game-over window. After 8 seconds it fades out, then 2 seconds later checks the
    /// game-over ad and stops all audio, and after 2.5 more seconds loads the menu, about 12.5
    /// seconds in total.
    /// </summary>
    IEnumerator PerderElJuego()
    {
        muerto = true;

        AnalyticsManager.instance.OnGameOver();

        AdsManager.instance.OnStopGhostModeAds();
        MrMeatBehaviour.instance.gameObject.SetActive(false);


        InitializePlayerOnDeadZone();

        UI_Canvas.ui_canvas.sangre.SetActive(false);

        if (VariablesGlobales.blood)
        {
            UI_Canvas.ui_canvas.sangreEstatica.SetActive(true);
        }
        MasterAudio.PlaySound("Suspense_4");

        camara_animator.transform.GetChild(0).localEulerAngles = Vector3.zero;                                              //Reseteamos la rotación del hijo
        camara_animator.enabled = true;                                                                                     //Activamos el animador
        camara_animator.Rebind();
        camara_animator.Play("Examinar");
        // Unlike the respawn path, this starts the blink without waiting for it to finish.
        parpadeo.StartCoroutine("Parpadeo2");
        GameSceneController.instance.gameoverWindow.SetActive(true);
        yield return new WaitForSeconds(8f);

        UI_Canvas.ui_canvas.desvanecer.SetActive(true);

        yield return new WaitForSeconds(2f);

        AdsManager.instance.CheckAd(PlacementName.GAMEOVER);
        MasterAudio.StopEverything();
        yield return new WaitForSeconds(2.5f);

        SceneManager.LoadScene("EscenaMenu");
    }

    public void lerp(Transform posicion_final, float smoothTime)
    {

        // A running move is stopped and this transform's tweens are killed, so only the newest
        // target is followed.
        if (mover != null)
        {
            StopCoroutine(mover);
            transform.DOKill();
        }

        mover = StartCoroutine(SmoothMove(posicion_final, smoothTime));


    }

    IEnumerator SmoothMove(Transform posicion_final, float duration)
    {
        PlayerMovement.instance.canControl = false;

        // Linear tween to the target position; the coroutine resumes once the tween completes.
        yield return transform.DOMove(posicion_final.position, duration).SetEase(Ease.Linear).WaitForCompletion();

        // If the player died during the move, control stays off.
        if (!muerto)
            PlayerMovement.instance.canControl = true;
    }

    /// <summary>
    /// A true estado restores movement, look and footsteps. A false estado also resets the
    /// on-screen joystick.
    /// </summary>
    public void movimiento_estado(bool estado)
    {
        PlayerMovement.instance.canControl = estado;
        SimpleCamController.instance.canLook = estado;

        if (estado)
            PlayerMovement.instance.StartFootSteps();

        else
            PlayerMovement.instance.StopFootSteps();

        if (!estado)
            Joystick.instance.Reset();
    }




    /// <summary>
    /// Casts 2 units down onto the AI floor layers. A hit on PisoAgenteFantasma returns that
    /// object's position rather than the hit point. No hit returns Vector3.zero, which callers
    /// cannot tell apart from a real point at the origin.
    /// </summary>
    public Vector3 posicion_para_la_persecucion()
    {
        RaycastHit hit;
        Physics.Raycast(transform.position, -Vector3.up, out hit, 2f, LayerMask.GetMask(Layers.SUELO_IA, "PisoAgenteFantasma"));

        if (hit.collider != null)
        {
            if (hit.transform.gameObject.layer == LayerMask.NameToLayer("PisoAgenteFantasma"))
            {
                return hit.transform.position;
            }
            else
            {
                return hit.point;
            }
        }

        return Vector3.zero;
    }
}
