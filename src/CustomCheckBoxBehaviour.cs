using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A check box of the languages window; tapping it chooses it through LanguageUIController, which
/// selects it and deselects the others.
/// </summary>
public class CustomCheckBoxBehaviour : MonoBehaviour, IPointerDownHandler
{
    public GameObject marca;
    public bool seleccionado;

    public void OnPointerDown(PointerEventData eventData)
    {
        LanguageUIController.instance.OnSwitchLanguage(this, true);
    }

    public void OnSelect()
    {
        seleccionado = true;
        marca.SetActive(true);
    }

    public void OnDeselect()
    {
        seleccionado = false;
        marca.SetActive(false);
    }
}
