/*
 * Runs the ending cinematic. Final waits one second and then calls Abrir, which moves this camera
 * under a new parent at the world origin, hides the player and MrMeatBehaviour, enables the
 * animator and plays "Cinematica_1". activar_pantalla_negra shows the UI black screen, and
 * cambiar_de_escena stops all MasterAudio sound before loading "EscenaSalida".
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.SceneManagement;

public class CamaraFinal : MonoBehaviour
{
    Jugador jugador;
    Animator animator;
    PuertaFinal puertaFinal;

    private void Awake()
    {
        jugador = FindObjectOfType<Jugador>();
        animator = GetComponent<Animator>();
        puertaFinal = FindObjectOfType<PuertaFinal>();
    }

    public void Final()
    {
        // Invoke finds Abrir by its name string, so renaming that method breaks this call without
        // a compile error.
        Invoke("Abrir", 1);
    }

    void Abrir()
    {
        GameObject entidad = new GameObject("Entidad");
        entidad.transform.position = Vector3.zero;
        transform.parent = entidad.transform;
        transform.position = Vector3.zero;

        jugador.gameObject.SetActive(false);
        MrMeatBehaviour.instance.gameObject.SetActive(false);
        animator.enabled = true;
        ObjetosEnMano.activar_elemento(ObjetosEnMano.mujer, "");
        animator.Play("Cinematica_1");
    }

    public void activar_pantalla_negra()
    {
        UI_Canvas.ui_canvas.pantalla_negra.SetActive(true);
    }

    void cambiar_de_escena()
    {
        MasterAudio.StopEverything();
        SceneManager.LoadScene("EscenaSalida");
    }
}
