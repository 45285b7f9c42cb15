/*
 * Plays the body_fall sound at this part's position on each collision it enters.
 */
using UnityEngine;

public class PlayerRagDollPart : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtVector3AndForget("body_fall", this.transform.position);
    }
}
