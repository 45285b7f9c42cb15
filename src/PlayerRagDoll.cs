/*
 * Records each ragdoll joint's local pose at start, then restores it with kinematic bodies and the
 * ragdoll hidden. OnDie places the ragdoll at the player's eyes and moves the camera onto the
 * ragdoll's eyes. It shows or hides the legs by stance, lets physics drive the joints and pushes
 * the head on a Bat death. After a delay, AfterDie hands control back to Jugador.EndRagdoll.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerRagDoll : MonoBehaviour
{
    [SerializeField]
    public List<RagDollItem> ragdollJoints;
    public Transform eyes;

    Vector3 zeroV=Vector3.zero;

    public GameObject ragdoll;

    public GameObject[] legs;

    public bool inUse;

    // Start is called before the first frame update
    void Start()
    {
        // The pose must be captured before RestoreRagDoll uses it, otherwise every joint would
        // reset to zero values.
        GetInfo();

        RestoreRagDoll();
    }
    public void GetInfo()
    {
        foreach (RagDollItem t in ragdollJoints)
        {
            t.localeuler=t.rb.transform.localEulerAngles;
            t.localpos = t.rb.transform.localPosition;
        }
    }
    [ContextMenu("RestoreRagDoll")]
    public void RestoreRagDoll()
    {
        foreach(RagDollItem t in ragdollJoints)
        {
            t.rb.transform.localEulerAngles=t.localeuler;

            t.rb.transform.localPosition  = t.localpos;

            // While unused, the joints are kinematic and use cheap discrete collision; OnDie
            // switches them to dynamic with continuous detection.
            t.rb.isKinematic = true;

            t.rb.collisionDetectionMode = CollisionDetectionMode.Discrete;
        }
        ragdoll.SetActive(false);
    }

    public void OnDie(DieReason type)
    {
        ragdoll.transform.position=PlayerMovement.instance.eyesTrans.position;
        ragdoll.transform.eulerAngles = PlayerMovement.instance.transform.eulerAngles;

        SimpleCamController.instance.transform.parent = eyes;
        SimpleCamController.instance.transform.localPosition = Vector3.zero;
        SimpleCamController.instance.transform.localEulerAngles = Vector3.zero;



        ragdoll.SetActive(true);

        
        // The legs are shown only if the player was standing at death.
        if (PlayerMovement.instance.standup)
        {       
            foreach(GameObject g in legs)
                g.SetActive(true);       
        }
        else
        {
            foreach (GameObject g in legs)
                g.SetActive(false);
        }

        foreach (RagDollItem t in ragdollJoints)
        {
            t.rb.isKinematic = false;

            t.rb.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
                
            if (type == DieReason.Bat)
            {
                if (t.head)
                {
                    // VelocityChange ignores mass, so the head gains 5 units per second along the
                    // eyes' right.
                    t.rb.AddForce(eyes.transform.right * 5, ForceMode.VelocityChange);
                }
            }
        }

        float waitTime = 0;
        // A Bat death keeps the ragdoll for 2.5 seconds; other reasons call AfterDie with no added
        // delay.
        if (type == DieReason.Bat)
            waitTime = 2.5f;    

        DarkTonic.MasterAudio.MasterAudio.PlaySound3DFollowTransformAndForget("hit_player", ragdoll.transform);

        // inUse stays true from death until AfterDie clears it.
        inUse = true;

        Invoke("AfterDie", waitTime);
    }

    public void AfterDie()
    {
        inUse = false;
        PlayerMovement.instance.GetComponent<Jugador>().EndRagdoll();
    }
}
