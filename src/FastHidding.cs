/*
 * A hiding spot that works with its child FastHiddingTrigger and the player. Start links the two.
 * Trigger events call OnChangeHideState, which shows the hide button and registers this spot on
 * the player. OnUse moves the player to hidePosition, locks movement and camera look, and disables
 * the trigger. OnLeave moves the player to leavePosition and undoes each of those steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class FastHidding : MonoBehaviour
{

    [HideInInspector]
    public FastHiddingTrigger trigger;
    [Header("Posicion escondido")]
    public Transform hidePosition;
    [Header("Posicion de salida")]
    public Transform leavePosition;
    [HideInInspector]
    Jugador player;
    public bool hidden;
    /// <summary>
    /// This class only clears this flag, in OnLeave; it never sets it.
    /// </summary>
    public bool hiddenToEnemie;

    // Start is called before the first frame update
    void Start()
    {
        trigger = GetComponentInChildren<FastHiddingTrigger>();
        if(trigger == null)
        {
            Debug.LogError("No tiene una referencia del trigger");
        }
        else
        {
            trigger.hidding = this;
        }
        player = FindObjectOfType<Jugador>();

    }
    public void OnChangeHideState(bool state)
    {

        // The hide button's Image enabled flag acts as the lock. An exit from any spot clears it
        // while it is shown. An enter registers this spot only while it is hidden. So entering a
        // second spot's trigger changes nothing while the first holds it.
        if (UI_Canvas.ui_canvas.esconderse.GetComponent<Image>().enabled && state == false )
        {
            UI_Canvas.ui_canvas.esconderse.GetComponent<Image>().enabled = false;
            player.SetFastHidding(null);
        }
        else if (!UI_Canvas.ui_canvas.esconderse.GetComponent<Image>().enabled)
        {
            if (state == true )
            {
                player.SetFastHidding(this);
                UI_Canvas.ui_canvas.esconderse.GetComponent<Image>().enabled = true;
            }
        }
        
    }

    public void OnUse()
    {
        UI_Canvas.ui_canvas.estado_ui_escondido(true);
        
        player.transform.position = hidePosition.position;
        player.transform.right = hidePosition.right;

        hidden = true;
  
        // Disables the trigger collider while the player is hidden; OnEndHide in OnLeave turns it
        // back on.
        trigger.OnHide();

        PlayerMovement.instance.canControl = false;
        // Disabling the character controller stops it from acting on the player while hidden;
        // OnLeave re-enables it after moving the player out.
        PlayerMovement.instance.charController.enabled = false;

        SimpleCamController.instance.transform.forward = hidePosition.forward;
        SimpleCamController.instance.canLook = false;

    }

    public void OnLeave()
    {
        UI_Canvas.ui_canvas.estado_ui_escondido(false);

        player.transform.position = leavePosition.position;
        player.transform.right = leavePosition.right;

        hiddenToEnemie = false;
        hidden = false;

        trigger.OnEndHide();

        SimpleCamController.instance.transform.forward = leavePosition.forward;

        PlayerMovement.instance.charController.enabled = true;
        SimpleCamController.instance.canLook = true;
        PlayerMovement.instance.canControl = true;
    }

    public void OnGetCatched()
    {

        // Being caught runs the same exit path as leaving by choice.
        OnLeave();
    }

}
