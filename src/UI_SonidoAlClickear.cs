/*
 * Finds the EstadoMenu once in Awake and forwards every pointer press to its
 * OnClickDifficultyDropdown handler.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_SonidoAlClickear : MonoBehaviour, IPointerDownHandler
{
    private EstadoMenu estadoMenu;

    private void Awake()
    {
        estadoMenu = FindObjectOfType<EstadoMenu>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        estadoMenu.OnClickDifficultyDropdown();
    }
}
