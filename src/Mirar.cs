/*
 * Holds a target transform and a smoothing value set in the Inspector; the class defines no
 * behaviour of its own.
 */
using UnityEngine;

public class Mirar : MonoBehaviour
{
    public Transform objetivo;
    public float suavidad;

}
