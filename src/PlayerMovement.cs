/*
 * Moves the player's CharacterController every LateUpdate from joystick or keyboard input. Speed
 * depends on standing, crouching and corpse dragging, and gravity and a trampoline offset are
 * added to each move. Collisions record the surface tag that footstep sounds use, nudge loose
 * bones and trigger creaking floors. The FootSteps coroutine is started and stopped through
 * StartFootSteps and StopFootSteps, and other classes reach the player through the static
 * instance.
 */
using DarkTonic.MasterAudio;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public static PlayerMovement instance;

    public Transform m_Camera;                  // A reference to the main camera in the scenes transform
    private Vector3 m_MoveDir = Vector3.zero;
    private Vector2 m_Input;
    public AudioSource jumpLandSource;
    [SerializeField]private float movementSpeed = 2.8f;
    [SerializeField]public float gravity_factor = 4;
    [SerializeField]public bool applyGravity = true;
    public bool UseMobileInput = true;

    [Header("Propiedades levantado")]
    public float height_levantado = 1.65f;
    public float altura_eyes_levantado = 0.75f;
    [Header("Propiedades agachado")]
    public float height_agachado = 0.5f;
    public float altura_eyes_agachado = 0.15f;

    public float riverForce = 5f;

    public bool pc;

    public bool boosted;

    public bool standup;

    public bool draggingCorpse;

    public bool canControl;

    public AudioClip jumpSound;

    public AudioClip landSound;
    public CharacterController charController;

    public Vector3 trampolineVector;

    public Sprite[] standupIcons;
    public Transform eyesTrans;

    public Transform feetPosition;

    #region Mobile
    public Joystick joystick;
   

    #endregion

    private void Awake()
    {
        // Other classes use this static reference, so whichever instance wakes last is the one
        // they see.
        instance = this;

        UseMobileInput = true;
    }
    private void Start()
    {
        draggingCorpse = false;

        standup = true;
        UpdateStandUp(true);
        charController = GetComponent<CharacterController>();
        jumpLandSource = gameObject.AddComponent<AudioSource>();
        canControl = true;
    }
  
    // Update is called once per frame
    private void LateUpdate()
    {
        if (!canControl)
            return;

        // The speed is recomputed every frame, which overwrites the serialized value: 3.2 when
        // standing, 2 when crouching, and one less while dragging a corpse (2.2 or 1).
        if (standup)
            movementSpeed = 3.2f;
        else
            movementSpeed = 2f;

        if(draggingCorpse)
            movementSpeed--;

        float x_var = 0;
        float z_var = 0;
               
        if (!pc)
        {
            // The knob's local offset has a dead zone of 15 units, and the rest is scaled by 25.
            // For example, x = 40 gives (40 - 15) / 25 = 1, and x = -27.5 gives -0.5.
            float xPos_j = joystick.transform.localPosition.x;
            float zPos_j = joystick.transform.localPosition.y;

            if (xPos_j > 15)
                x_var = (xPos_j - 15) / 25;
            else if (xPos_j < -15)
                x_var = (xPos_j + 15) / 25;
            else
                x_var = 0;

            // There is no else branch here, but z_var starts at 0, so the same dead zone applies.
            if (zPos_j > 15)
                z_var = (zPos_j - 15) / 25;
            else if (zPos_j < -15)
                z_var = (zPos_j + 15) / 25;
        }
        else
        {
            x_var= Input.GetAxis("Horizontal");

            z_var=Input.GetAxis("Vertical");
        }

        m_Input = new Vector2(x_var, z_var);

        Vector3 desireMove_Z = transform.forward * z_var;
        Vector3 desireMove_X = transform.right * x_var;

        // Clamping to length 1 keeps diagonal input from being faster. Input (1,1) has length
        // 1.41, which is cut to 1 and then multiplied by the speed.
        Vector3 velocity = Vector3.ClampMagnitude(desireMove_Z + desireMove_X, 1) * movementSpeed;

     
        // When boosted, forward comes from the camera, so the player follows the view, pitch
        // included. Speed is 5, and gravity and the trampoline offset are skipped.
        if (boosted)
        {
            desireMove_Z = SimpleCamController.instance.transform.forward * z_var;
            movementSpeed = 5f;
            velocity = Vector3.ClampMagnitude(desireMove_X + desireMove_Z, 1) * movementSpeed;
            charController.Move(velocity * Time.deltaTime);
            return;
        }
        if (applyGravity)
        {       
            // Gravity replaces the vertical speed with a constant fall rate rather than building
            // up acceleration.
            velocity.y= -gravity_factor;
        }
        // trampolineVector is added without deltaTime, so it acts as a displacement per frame.
        charController.Move((velocity * Time.deltaTime)+ trampolineVector);
    }

    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        Collider col = hit.collider;
        if (col == null) return;

        // Maps collider tags to the suffix of the "playerstep_" sound names; unknown tags fall
        // back to wood.
        if (col.tag == "wood")
            lastSurface = "wood";
        else if (col.tag == "agua")
            lastSurface = "water";
        else if (col.tag == "Escalera")
            lastSurface = "stairs";
        else
            lastSurface = "wood";

        Rigidbody body = col.attachedRigidbody;
        if (body != null && !body.isKinematic)
        {          
            if (hit.collider.CompareTag("Hueso"))
            {
                // A bone is nudged only when almost still. An impulse of mass times a unit
                // direction changes its velocity by 1 unit per second in the controller's
                // direction of motion.
                if(body.velocity.magnitude<0.3f)
                    body.AddForce(hit.controller.velocity.normalized * body.mass, ForceMode.Impulse);
            }
        }
        else
        {
            // Static or kinematic colliders tagged creak must carry a PisoCrujiente component.
            if (hit.collider.CompareTag("creak"))
            {
                hit.collider.GetComponent<PisoCrujiente>().Creak();
            }
        }
    }
    
    public IEnumerator FootSteps()
    {
       
        while (true)
        {
            // While grounded and moving faster than 0.5, a step plays every 0.5 to 0.65 seconds;
            // otherwise the loop checks again every 0.2 seconds.
            if (charController.isGrounded)
            {
                if (charController.velocity.magnitude>0.5f)
                {
                    PlayFootstepSounds();
                    yield return new WaitForSeconds(Random.Range(0.5f, 0.65f));
                }
                else
                {
                    yield return new WaitForSeconds(0.2f);
                }
            }
            else
            {
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    /// <summary>
    /// Moves the feet marker, resizes the controller and moves the eyes for the chosen stance, then
    /// sets the HUD icon. standupIcons needs index 0 for standing and index 1 for crouching.
    /// </summary>
    public void UpdateStandUp(bool set)
    {
        if (set)
        {
            feetPosition.localPosition = new Vector3(0, -0.6f, 0);
            charController.height = height_levantado;
            eyesTrans.localPosition = new Vector3(0, altura_eyes_levantado,0);
        }
        else
        {
            feetPosition.localPosition = new Vector3(0, -0.15f, 0);
            charController.height = height_agachado;
            eyesTrans.localPosition = new Vector3(0, altura_eyes_agachado, 0);
        }

        standup = set;

        Controlador.controlador.imagenSuperiorIzquierda.sprite = standup ? standupIcons[0] : standupIcons[1];
    }

    public void SwitchStandUp()
    {
        // Crouching always succeeds, but standing up only happens when CanStandup finds no
        // ceiling.
        if (!standup)
        {
            if (CanStandup())
            {
                UpdateStandUp(true);
            }
        }
        else
            UpdateStandUp(false);
    }

    public bool CanStandup()
    {
        RaycastHit hit;
        // Casts 1 unit upward from the player's origin against the techo layers; any hit blocks
        // standing.
        if(Physics.Raycast(transform.position,transform.up, out hit,1, techo))
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    public LayerMask techo;

    string lastSurface;

    public void PlayFootstepSounds()
    {
        // Before any collision has set a surface, steps use the wood sound.
        if (string.IsNullOrEmpty(lastSurface))
            lastSurface = "wood";

        MasterAudio.PlaySound("playerstep_" + lastSurface);
    }

    public void StartFootSteps()
    {
        SimpleCamController.instance.EnableAnimator();
        // The coroutine is started by name so that StopFootSteps can stop it by the same name.
        StartCoroutine("FootSteps");
    }

    public void StopFootSteps()
    {
        StopCoroutine("FootSteps");
    }
}
