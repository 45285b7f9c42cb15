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
        transform.position = objetivo.position;
        transform.rotation = objetivo.rotation;
    }
}
