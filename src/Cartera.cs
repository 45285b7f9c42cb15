/*
 * Global record of what the player carries, reachable through the static cartera set in Awake. It
 * has three slots, a general object, a weapon and a bone, and answers queries about them.
 * obtener_contenido returns the first filled slot in the order object, weapon, bone, or null when
 * all are empty.
 */
using UnityEngine;

public class Cartera : MonoBehaviour
{
    public static Cartera cartera;

    [HideInInspector]
    public Objeto objeto_en_mano;

    [HideInInspector]
    public Arma arma_en_mano;

    [HideInInspector]
    public Hueso hueso_en_mano;

    private void Awake()
    {
        cartera = this;
    }

    public bool contiene_algo()
    {
        return objeto_en_mano != null || arma_en_mano != null || hueso_en_mano != null;
    }

    public bool contiene_objeto()
    {
        return objeto_en_mano != null;
    }

    public bool contiene_arma()
    {
        return arma_en_mano != null;
    }

    public bool contiene_hueso()
    {
        return hueso_en_mano != null;
    }

    public bool contiene<T>()
    {
        // True when any slot's runtime type is T or derives from it; empty slots never match.
        return objeto_en_mano is T|| arma_en_mano is T || hueso_en_mano is T;
    }

    public Elemento obtener_contenido()
    {
        if (objeto_en_mano != null)
            return objeto_en_mano;
        else if (arma_en_mano != null)
            return arma_en_mano;
        else if (hueso_en_mano != null)
            return hueso_en_mano;
        else
            return null;
    }
}
