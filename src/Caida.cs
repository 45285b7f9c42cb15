/*
 * Collapses a floor section the first time the player enters this trigger. It plays the pieces
 * animation, disables the floor collider, hides a ceiling piece, reports a noise of 50 and plays a
 * wood-break sound at the floor.
 */
using UnityEngine;

public class Caida : MonoBehaviour
{
    public MeshCollider suelo;
    Jugador jugador;
    /// <summary>
    /// Set on the first break, so later entries do nothing.
    /// </summary>
    bool ya_roto = false;
    public GameObject trozo_techo;
    public Transform caida_lugar;

    public Animator trozos_suelo;

    private void Awake()
    {
        jugador = FindObjectOfType<Jugador>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Jugador") && !ya_roto)
        {
            romper_suelo();
        }
    }

    void romper_suelo()
    {
        if (!ya_roto)
        {
            trozos_suelo.Play("Caer");
        }

        ya_roto = true;
        suelo.enabled = false;
        MrMeatBehaviour.instance.AddNoise(transform.position, 50, "");
        trozo_techo.SetActive(false);
        DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtVector3AndForget("floor_wood_break", suelo.transform.position);
    }
}
