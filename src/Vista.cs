/*
 * Each frame the player has control, casts a ray forward up to distancia_minima against four
 * layers and stores the Elemento it hits. A miss or a static-layer hit leaves null.
 * obtener_elemento turns that into an action id as an int, or -1.
 */
using UnityEngine;

public class Vista : MonoBehaviour
{
    public static Vista vista;
    public Elemento elemento_en_vista;
    public float distancia_minima;
    public bool debug;

    private void Awake()
    {
        Vista.vista = this;
        debug = false;
    }

    private void Update()
    {
        // While control is off, the last value of elemento_en_vista is kept.
        if (PlayerMovement.instance.canControl)
        {
            RaycastHit hit;
            Physics.Raycast(transform.position, transform.forward, out hit, distancia_minima,
                LayerMask.GetMask(Layers.ESTATICO, "Elemento", Layers.OBJETO_SOLIDO, "Hueso"));
            if (hit.collider != null)
            {
                if (debug)
                {
                    Debug.Log("A la vista: " + hit.collider.name);
                }

                // Static-layer hits block the view, so elements behind static geometry are never
                // picked.
                if (hit.transform.gameObject.layer == LayerMask.NameToLayer(Layers.ESTATICO))
                {
                    elemento_en_vista = null;
                }
                else
                {
                    // This is null when the hit object has no Elemento.
                    elemento_en_vista = hit.transform.GetComponent<Elemento>();
                }
            }
            else
            {
                elemento_en_vista = null;
            }
        }
    }

    public int obtener_elemento()
    {
        // While the Cartera holds a bone, no action is offered.
        if (Cartera.cartera.contiene_hueso())
        {
            return -1;
        }

        // Unity's bool check also treats a destroyed Elemento as none.
        if (!elemento_en_vista || elemento_en_vista.accion == Elemento.Accion.SinAccion)
        {
            return -1;
        }

        return (int) elemento_en_vista.accion;
    }

    public bool algun_objeto_en_vista()
    {
        return elemento_en_vista != null;
    }
}
