/*
 * Pressing this element deactivates UI_Canvas.ui_canvas.cartel_configuracion.
 */
using UnityEngine;

using UnityEngine.EventSystems;

public class BotonResumir: MonoBehaviour,IPointerDownHandler {
        
        public void OnPointerDown(PointerEventData eventData){
            UI_Canvas.ui_canvas.cartel_configuracion.SetActive(false);
        }
}
