using UnityEngine;
using DarkTonic.MasterAudio;

public class CameraAnimationEvents : MonoBehaviour
{

    public void OnEnterHouse()
    {
        // Each public method plays MasterAudio sounds by name. OnEnterHouse3 also starts the Game
        // playlist on the first PlaylistController and fades it to 0.6 volume over one second.
        MasterAudio.PlaySound("enterhouse");
        // These 3D sounds play once at this object's current position.
        MasterAudio.PlaySound3DAtVector3AndForget("dog_outside",transform.position);
        MasterAudio.PlaySound3DAtVector3AndForget("police", transform.position);
    }

    public void OnEnterHouse2()
    {
        MasterAudio.PlaySound("enterwater1");
    }

    public void OnEnterHouse3()
    {
        PlaylistController.Instances[0].StartPlaylist("Game");
        PlaylistController.Instances[0].FadeToVolume(0.6f, 1f);
        MasterAudio.PlaySound("enterwater2");
    }

    public void OnEnterHouse4()
    {
        MasterAudio.PlaySound("palpitacion");
    }
}
