/*
 * Holds a multi-line text note, edited in the Inspector, on a GameObject; no behaviour runs here.
 */
using UnityEngine;

public class Informacion : MonoBehaviour {

	[TextArea]
	public string informacion;

}
