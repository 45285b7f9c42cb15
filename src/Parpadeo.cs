/*
 * Plays an opening eyelid blink. Start shows the overlay and hides the movement UI, then a
 * coroutine resets the camera and gives back the movement UI and player control.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Parpadeo : MonoBehaviour
{
    private Jugador jugador;
    private void Awake()
    {
        jugador = FindObjectOfType<Jugador>();
    }
    private void Start()
    {
        UI_Canvas.ui_canvas.parpado.SetActive(true);

        UI_Canvas.ui_canvas.estado_ui_de_movimiento(false);
        StartCoroutine("StartParpadeo");
    }
    public IEnumerator StartParpadeo()
    {
        // Waits for all of Parpadeo1, about 6.67 seconds (5.6667 + 1), before control returns.
        yield return StartCoroutine("Parpadeo1");

        SimpleCamController.instance.OnFixEuler(jugador.camara_animator.transform.eulerAngles); //reseteat la rotación de la cámara para que mire al frente

        UI_Canvas.ui_canvas.estado_ui_de_movimiento(true);
        jugador.movimiento_estado(true);
    }

    public IEnumerator Parpadeo1()
    {
        yield return new WaitForSeconds(5.6667f);

        UI_Canvas.ui_canvas.parpado.SetActive(false);
        // Movement stays off for one more second, until StartParpadeo turns it back on.
        jugador.movimiento_estado(false);

        yield return new WaitForSeconds(1f);
        transform.localPosition = Vector3.zero;
    }
    public IEnumerator Parpadeo2()
    {
        UI_Canvas.ui_canvas.parpado.SetActive(true);
        // Replays the eyelid with the Parpado2 state and hides the overlay again after 5.33
        // seconds.
        UI_Canvas.ui_canvas.parpado.GetComponent<Animator>().Play("Parpado2");
        yield return new WaitForSeconds(5.33333f);
        UI_Canvas.ui_canvas.parpado.SetActive(false);

    }
}
