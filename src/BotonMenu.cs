/*
 * On pointer down, calls AdsManager.instance.OnBackToMenu and then loads the scene named
 * EscenaMenu.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class BotonMenu: MonoBehaviour,IPointerDownHandler {
        
        public void OnPointerDown(PointerEventData eventData)
        {
            AdsManager.instance.OnBackToMenu();
            SceneManager.LoadScene("EscenaMenu");
        }
}
