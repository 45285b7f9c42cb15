using TMPro;
using UnityEngine;

/// <summary>
/// Mode description boxes, one per dropdown option in the same order; only the selected one shows.
/// </summary>
public class UI_Cuadro : MonoBehaviour
{
    public TMP_Dropdown seleccion;
    public GameObject[] cuadros;

    public void ActivarCuadroSeleccionado()
    {
        for (int i = 0; i < cuadros.Length; i++)
        {
            cuadros[i].SetActive(i == seleccion.value);
        }
    }
}
