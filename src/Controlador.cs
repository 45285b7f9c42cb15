/*
 * Turns player input into interactions. Each frame, unless mobile input is on, the keys E, R, C, T
 * and Space call grab, drop, PlayerMovement's SwitchStandUp, hide and fire. The HUD is then
 * refreshed from what Vista reports in view and whether Cartera holds anything. Grabbing runs the
 * viewed element's general action, or its accion_comun_con_enemigo when it carries a
 * ContainerBehaviour. Dropping first pushes a held bone along the view, then runs the held item's
 * secondary action.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class Controlador : MonoBehaviour, IPointerDownHandler
{
    public static Controlador controlador;

    public Image imagenPrincipal;
    public Image imagenInferior;
    public Image imagenSuperiorIzquierda;
    /// <summary>
    /// Indexed directly by Vista's obtener_elemento, so it needs an entry for every non-negative
    /// value that method can return.
    /// </summary>
    public Sprite[] iconos;

    Jugador player;
    public GameObject puntero;
    public TextMeshProUGUI texto_seleccion;
 
    private void Awake()
    {
        controlador = this;
        player = GameObject.FindObjectOfType<Jugador>();
    }

    void Update()
    {
        if (!PlayerMovement.instance.UseMobileInput)
        {
            if (Input.GetKeyDown("e"))
                agarrar_objeto();

            if (Input.GetKeyDown("r"))
                soltar_objeto();

            if (Input.GetKeyDown("c"))
                PlayerMovement.instance.SwitchStandUp();

            if (Input.GetKeyDown("t"))
                Esconderse();

            if (Input.GetKeyDown(KeyCode.Space))
                disparar();
        }
        ActualizarIcono();
    }

    void ActualizarIcono()
    {
        // While the player cannot act, only the pointer is hidden; the icons keep their last
        // state.
        if (!PlayerMovement.instance.canControl)
        {
            puntero.SetActive(false);
            return;
        }

        // -1 means nothing is in view.
        if (Vista.vista.obtener_elemento() == -1)
        {
            imagenPrincipal.enabled = false;
            puntero.SetActive(false);
        }
        else
        {
            // The pointer and label appear only when the element has translated text; otherwise
            // the pointer keeps its previous visibility.
            if (Vista.vista.elemento_en_vista.traduccion != null)
            {
                puntero.SetActive(true);
                texto_seleccion.text = Vista.vista.elemento_en_vista.traduccion;
            }
            imagenPrincipal.enabled = true;
            imagenPrincipal.sprite = iconos[Vista.vista.obtener_elemento()];
        }
        imagenInferior.enabled = Cartera.cartera.contiene_algo();
    }

    public void agarrar_objeto()
    {
        if (Vista.vista.algun_objeto_en_vista() &&
            Vista.vista.elemento_en_vista.accion != Elemento.Accion.SinAccion)
        {
            // Elements with a ContainerBehaviour use accion_comun_con_enemigo(true) in place of
            // the general action.
            if (!Vista.vista.elemento_en_vista.GetComponent<ContainerBehaviour>())
                Vista.vista.elemento_en_vista.accion_general();
            else
            {
                Vista.vista.elemento_en_vista.accion_comun_con_enemigo(true);
            }
        }
    }

    public void soltar_objeto()
    {
        // The bone is pushed with force 1 from the view origin toward the view direction; its
        // secondary action still runs below, because a held bone also counts for contiene_algo.
        if (Cartera.cartera.hueso_en_mano != null)
        {
            Cartera.cartera.hueso_en_mano.GetComponent<DispararRigidbody>().disparar(Vista.vista.transform.position, Vista.vista.transform.forward, 1, Cartera.cartera.hueso_en_mano.transform.position);
        }

        if (Cartera.cartera.contiene_algo())
            Cartera.cartera.obtener_contenido().accion_secundaria(true);
    }

    public void disparar()
    {
        if (Cartera.cartera.arma_en_mano != null)
            Cartera.cartera.arma_en_mano.disparar();
    }

    public void Esconderse()
    {
        // Toggles hiding: OnUse when not yet hidden, OnLeave when already hidden, and nothing when
        // no hiding spot is current.
        if (player.currentFastHidding != null)
        {
            if (!player.currentFastHidding.hidden)
                player.currentFastHidding.OnUse();
            else
                player.currentFastHidding.OnLeave();
        }
    }

    /// <summary>
    /// Same checks as agarrar_objeto, so a tap on this UI element acts like the E key.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (Vista.vista.algun_objeto_en_vista() &&
            Vista.vista.elemento_en_vista.accion != Elemento.Accion.SinAccion)
        {
            if (!Vista.vista.elemento_en_vista.GetComponent<ContainerBehaviour>())
                Vista.vista.elemento_en_vista.accion_general();
            else
            {
                Vista.vista.elemento_en_vista.accion_comun_con_enemigo(true);
            }
        }
    }
}
