/*
 * Creak plays a floor-creak sound and reports noise of 50 at this position to MrMeatBehaviour. It
 * does so only when the game-state flag pisosCrujen is on, and at most once every 10 seconds.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class PisoCrujiente : MonoBehaviour
{
    private Jugador jugador;

    public float lastCreakTime = 0f;

    private void Awake()
    {
        jugador = FindObjectOfType<Jugador>();
    }

    public void Creak()
    {
        if (!EstadoJuego.estadoJuego.pisosCrujen)
            return;
        
        // Because lastCreakTime starts at 0, no creak can sound until Time.time passes 10.
        if (Time.time > (lastCreakTime + 10f))
        {
            MrMeatBehaviour.instance.AddNoise(transform.position, 50f, "");
            MasterAudio.PlaySound("floor_creak");
            lastCreakTime = Time.time;
        }
    }
}
