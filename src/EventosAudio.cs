/*
 * Plays "StartCinematicSound" plus the index, e.g. index 2 plays "StartCinematicSound2".
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class EventosAudio : MonoBehaviour
{
    public void reproducir_audio(int index)
    {
        MasterAudio.PlaySound("StartCinematicSound" + index.ToString());
    }
}
