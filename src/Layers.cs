/*
 * String constants naming physics layers, used with lookups such as LayerMask.GetMask.
 */
using UnityEngine;

public class Layers
{
    public static readonly string ESTATICO = "Estatico";
    public static readonly string OBJETO_SOLIDO = "ElementoConColision";
    public static readonly string SUELO_IA = "PisoAgente";
}
