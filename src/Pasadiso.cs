/*
 * Lets the player cross a passage between two points. Update offers Agarrar only when the player
 * is within minDistance and no crossing is in progress. accion_general moves the player to the
 * farther point over 1.5 s and plays the camera's Pasar animation, and desactivar resets the
 * camera animator and clears inUse 1.5 s later.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class Pasadiso : Elemento
{
    private Jugador jugador;

    public GameObject camara;
    public Transform punto_1;
    public Transform punto_2;

    private Animator animator_camara;

    public float minDistance = 1.25f;

    [HideInInspector] public bool con_electricidad;

    public bool inUse;

    protected override void Awake()
    {
        base.Awake();
        jugador = FindObjectOfType<Jugador>();
        animator_camara = camara.GetComponent<Animator>();
    }

    protected override void Start()
    {
        base.Start();
    }

    private void Update()
    {
        if (inUse || Vector3.Distance(jugador.transform.position, transform.position) > minDistance)
        {
            asignar_accion(Accion.SinAccion, true);
        }
        else
        {
            asignar_accion(Accion.Agarrar, true);
        }
    }

    public override void accion_general()
    {
        // Picks the point farther from the player, and a tie goes to punto_2. For a player 0.5
        // from punto_1 and 3 from punto_2, the target is punto_2.
        var punto = Vector3.Distance(jugador.transform.position, punto_1.position) <=
                    Vector3.Distance(jugador.transform.position, punto_2.position)
            ? punto_2
            : punto_1;
        jugador.lerp(punto, 1.5f);
        inUse = true;
        animator_camara.enabled = true;
        animator_camara.Rebind();
        animator_camara.Play("Pasar");
        // The delay matches the 1.5 s move, so inUse stays true for the whole crossing.
        Invoke("desactivar", 1.5f);
        MasterAudio.PlaySound("jump_hole");
    }

    private void desactivar()
    {
        animator_camara.Rebind();
        animator_camara.enabled = false;
        inUse = false;
    }
}
