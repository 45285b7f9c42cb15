/*
 * Declares a Unity component with no members, so it adds no behavior.
 */
using UnityEngine;

public class ControladorPrimeraPersona : MonoBehaviour
{
}
