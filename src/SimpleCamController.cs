/*
 * First-person camera. Once canLook is set, each LateUpdate follows the eyes and eases
 * camTransform toward the yaw and pitch in desiredX and desiredY. It also turns the player's body
 * to the same yaw. DoOrbit adds look deltas only during a drag begun by OnStartOrbit or when the
 * pc flag is passed. F1 toggles the cursor lock.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SimpleCamController : MonoBehaviour
{
    public static SimpleCamController instance;

    public Transform player;
    public Transform eyesPosition;
    public Transform camTransform;
    public Animator camaraAnimator;
    public float sensivityValue = 25f;

    public float desiredX;
    public float desiredY;
    public bool canLook;
    public bool lockCursor;

    private void Awake()
    {
        canLook = false;
        instance = this;
        Application.targetFrameRate = 60;
    }
    private bool draging = false;
    private void LateUpdate()
    {
        if (!canLook)
            return;

        transform.position = eyesPosition.position;
        // A lerp factor of deltaTime times 20 covers about a third of the remaining turn per frame
        // at 60 fps.
        camTransform.rotation = Quaternion.Lerp(camTransform.rotation, Quaternion.Euler(desiredY, desiredX, 0), Time.deltaTime * 20);
        // The body takes only the yaw, so it stays upright while the camera pitches.
        player.rotation=Quaternion.Euler(0, desiredX, 0);

        if (Input.GetKeyDown(KeyCode.F1))
        {
            lockCursor = !lockCursor;

            if (lockCursor)
            {
                Cursor.lockState = CursorLockMode.Locked;

                Cursor.visible = false;
            }
            else
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
            }
        }
    }

    public void OnFixEuler(Vector3 finalEuler)
    {
        // Keeps the desired angles in step with the forced rotation, so LateUpdate does not ease
        // back. Euler x is pitch and goes to desiredY.
        desiredX = finalEuler.y;
        desiredY = finalEuler.x;

        camTransform.eulerAngles = finalEuler;
    }

    public void EnableAnimator()
    {
        camaraAnimator.enabled = true;
    }

    public void LookMrMeat()
    {
        // The animator is disabled so it does not override the transform set by LookAt.
        camaraAnimator.enabled = false;
        transform.LookAt(MrMeatBehaviour.instance.eyesTrans.position);
        player.rotation =Quaternion.Euler(0, transform.eulerAngles.y, 0);
    }

    public void DoOrbit(Vector2 delta, bool pc = false)
    {
        if ((draging || pc) && canLook)
        {
            // For example, delta.x 10, sensitivity 25 and deltaTime 1/60 add about 4.17 degrees of
            // yaw.
            desiredX += delta.x * sensivityValue*Time.deltaTime;

            desiredY -= delta.y * sensivityValue* Time.deltaTime;

            // Pitch is clamped to ±90 so the view cannot flip past vertical.
            desiredY = Mathf.Clamp(desiredY, -90, 90);
        }
    }

    public void OnStartOrbit(PointerEventData data)
    {
        draging = true;
    }

    public void OnFinishOrbit(Vector2 delta)
    {
        // The delta is ignored; only the drag flag is cleared.
        draging = false;
    }
}
