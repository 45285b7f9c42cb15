/*
 * Event hook that deactivates the object at the given index of objetos.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class EventosObjetos : MonoBehaviour
{
    public GameObject[] objetos;
    public void desactivar_objeto(int index)
    {
        objetos[index].SetActive(false);
    }
}
