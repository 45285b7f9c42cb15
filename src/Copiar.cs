/*
 * Makes this object follow a target without being its child. It detaches at Start or Reset, then
 * in LateUpdate copies position exactly and eases rotation toward the target.
 */
using UnityEngine;

public class Copiar : MonoBehaviour
{
    public Transform objetivo;
    public bool copiar_posicion;
    public bool copiar_rotacion;

    public float suavidad_rotacion = 10;
    void Start ()
    {
        transform.parent = null;
    }

    [ContextMenu("Reset")]
	public void Reset ()
    {
        transform.parent = null;
    }

    private void LateUpdate()
    {
        if (copiar_posicion) transform.position = objetivo.position;
        // The Slerp factor is suavidad_rotacion times frame time, e.g. 10 × 0.016 ≈ 0.16 of the
        // remaining angle per frame.
        if (copiar_rotacion) transform.rotation = Quaternion.Slerp(transform.rotation, objetivo.rotation, suavidad_rotacion * Time.deltaTime);
    }
}
