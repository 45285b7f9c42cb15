/*
 * Copiar snaps this transform's world position, rotation, or both to objetivo's, each governed by
 * its own flag. With both flags false it does nothing.
 */
using UnityEngine;

public class Posicionar : MonoBehaviour
{
    public Transform objetivo;
    public bool copiarPosicion;
    public bool copiarRotacion;

    public void Copiar()
    {
        if(copiarPosicion)
            transform.position = objetivo.position;

        if(copiarRotacion)
            transform.rotation = objetivo.rotation;
    }
}
