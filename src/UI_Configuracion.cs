/*
 * A pointer press plays the button sound through MasterAudio and calls OnPause(true) on
 * GameSceneController.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_Configuracion : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        MasterAudio.PlaySound("button");
        GameSceneController.instance.OnPause(true);
    }
}
