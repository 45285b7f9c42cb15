/*
 * A touch button acting on every MeshRenderer collected at Start. Tipo1 flips each renderer on or
 * off with every tap, while Tipo2 replaces every renderer's materials with an empty array.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class DesactivarElementos : MonoBehaviour, IPointerDownHandler
{
    public enum Tipo
    {
        Tipo1,
        Tipo2
    }
    public Tipo tipo;

    void Start ()
    {
        // Only objects that exist at Start are scanned, and FindObjectsOfType skips inactive
        // objects, so their renderers are left out.
        GameObject[] gos = (GameObject[])FindObjectsOfType(typeof(GameObject));

        foreach (var go in gos)
        {
            MeshRenderer r = go.GetComponent<MeshRenderer>();
            if (r != null)
                render.Add(r);
        }
    }

    List<MeshRenderer> render = new List<MeshRenderer>();

    public void OnPointerDown(PointerEventData eventData)
    {

        switch (tipo)
        {
            case Tipo.Tipo1:

                foreach (var go in render)
                {
                    go.enabled = !go.enabled;
                }

                break;
            case Tipo.Tipo2:

                foreach (var go in render)
                {
                    go.materials = new Material[0];
                }

                break;
        }
    }
}
