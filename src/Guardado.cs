/*
 * On Awake, reparents this object under padre and places it at the stored local position and
 * rotation relative to that parent.
 */
using UnityEngine;

public class Guardado : MonoBehaviour {

    public Transform padre;
    public Vector3 posicion_local;
    public Vector3 rotacion_local;

	// Use this for initialization
	void Awake () {

        transform.parent = padre;
        transform.localPosition = posicion_local;
        transform.localEulerAngles = rotacion_local;
	}
	
	
}
