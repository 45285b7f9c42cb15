/*
 * Caches sixteen child GameObjects of this transform in static fields, by fixed child index, so
 * any class can show or hide held items without a reference to this component. Awake fills the
 * fields and Start hides them all. activar_elemento shows one item and can restart its animation
 * from a named state. Because the fields are filled in Awake, the static methods need this
 * component to have woken first, or they dereference null.
 */
using UnityEngine;

public class ObjetosEnMano : MonoBehaviour
{
    public static GameObject bambu;
    public static GameObject martillo;
    public static GameObject pinza;
    public static GameObject codigo;
    public static GameObject llaveOxidada;
    public static GameObject llaveRoja;
    public static GameObject llaveAzul;
    public static GameObject tenaza;
    public static GameObject caja_de_madera;
    public static GameObject escopeta;
    public static GameObject agarrar;
    public static GameObject soplete;
    public static GameObject mujer;
    public static GameObject botella_1;
    public static GameObject botella_2;
    public static GameObject botella_3;

    private void Awake()
    {
        // The child order in the hierarchy must match indices 0 to 15. Reordering children changes
        // which object each field points to, and having fewer than 16 children makes GetChild
        // throw.
        bambu = transform.GetChild(0).gameObject;
        martillo = transform.GetChild(1).gameObject;
        pinza = transform.GetChild(2).gameObject;
        codigo = transform.GetChild(3).gameObject;
        llaveOxidada = transform.GetChild(4).gameObject;
        llaveRoja = transform.GetChild(5).gameObject;
        llaveAzul = transform.GetChild(6).gameObject;
        tenaza = transform.GetChild(7).gameObject;
        caja_de_madera = transform.GetChild(8).gameObject;
        escopeta = transform.GetChild(9).gameObject;
        agarrar = transform.GetChild(10).gameObject;
        soplete = transform.GetChild(11).gameObject;
        mujer = transform.GetChild(12).gameObject;
        botella_1 = transform.GetChild(13).gameObject;
        botella_2 = transform.GetChild(14).gameObject;
        botella_3 = transform.GetChild(15).gameObject;
    }

    private void Start()
    {
        vaciar_manos();
    }

    /// <summary>
    /// Shows the element without hiding any others.
    /// </summary>
    public static void activar_elemento(GameObject elemento, string animacion_inicial = "")
    {
        elemento.SetActive(true);
        // The default empty string skips the animation step. Otherwise Rebind resets the Animator
        // before Play, so the state starts from its beginning even if the element was already
        // active.
        if (animacion_inicial != "")
        {
            // Both calls look up the first Animator on the element or its children.
            elemento.GetComponentInChildren<Animator>().Rebind();
            elemento.GetComponentInChildren<Animator>().Play(animacion_inicial);
        }
    }

    public static void vaciar_manos()
    {
        bambu.SetActive(false);
        martillo.SetActive(false);
        pinza.SetActive(false);
        codigo.SetActive(false);
        llaveOxidada.SetActive(false);
        llaveRoja.SetActive(false);
        llaveAzul.SetActive(false);
        tenaza.SetActive(false);
        caja_de_madera.SetActive(false);
        escopeta.SetActive(false);
        agarrar.SetActive(false);
        soplete.SetActive(false);
        mujer.SetActive(false);
        botella_1.SetActive(false);
        botella_2.SetActive(false);
        botella_3.SetActive(false);
    }
}
