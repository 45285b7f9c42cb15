// Stand-in for DarkTonic's Master Audio: nothing is heard; each sound, playlist start, stop and fade is
// printed.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class SoundGroupVariation
    {
        internal string sound;
        public void FadeOutNow(float time) => Engine.Log("[sound] " + sound + " fades out in " + time + " s");
    }
    public class PlaySoundResult
    {
        public SoundGroupVariation ActingVariation;
    }

    public static class MasterAudio
    {
        static PlaySoundResult Play(string sound, string where)
        {
            Engine.Log("[sound] " + sound + where);
            return new PlaySoundResult { ActingVariation = new SoundGroupVariation { sound = sound } };
        }
        /// <summary>
        /// Volume, pitch, delay, variation name and scheduled time are ignored in this stub and
        /// only the sound name is logged, whereas Master Audio applies them to the playback.
        /// </summary>
        public static PlaySoundResult PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null, double? scheduledTime = null) => Play(sType, "");
        public static PlaySoundResult PlaySound3DAtTransform(string sType, Transform t) => Play(sType, " at " + t.position);
        public static PlaySoundResult PlaySound3DAtVector3(string sType, Vector3 p) => Play(sType, " at " + p);
        public static void PlaySound3DAtTransformAndForget(string sType, Transform t) => Play(sType, " at " + t.position);
        public static void PlaySound3DAtVector3AndForget(string sType, Vector3 p) => Play(sType, " at " + p);
        public static void PlaySound3DFollowTransformAndForget(string sType, Transform t) => Play(sType, " following " + t.name);
        public static void StopEverything() => Engine.Log("[sound] all sounds stopped");
        public static void StopAllSoundsOfTransform(Transform t) => Engine.Log("[sound] sounds of " + t.name + " stopped");
        public static void FadePlaylistToVolume(string playlistControllerName, float volume, float time) => Engine.Log("[music] " + playlistControllerName + " fades to " + volume + " in " + time + " s");
    }

    public class PlaylistController : MonoBehaviour
    {
        public static readonly List<PlaylistController> Instances = new List<PlaylistController>();
        public string currentPlaylist;
        public float volume = 1;
        void Awake() { Instances.RemoveAll(p => !p); Instances.Add(this); }
        void OnDestroy() => Instances.Remove(this);
        public void StartPlaylist(string name) { currentPlaylist = name; Engine.Log("[music] playlist " + name + " starts"); }
        public void StopPlaylist(bool onlyFadingOut = false) { Engine.Log("[music] playlist " + currentPlaylist + " stops"); currentPlaylist = null; }
        /// <summary>
        /// The volume is set at once in this stub, whereas Master Audio's PlaylistController fades
        /// it over the given time.
        /// </summary>
        public void FadeToVolume(float target, float time) { volume = target; Engine.Log("[music] fades to " + target + " in " + time + " s"); }
        public override string ToString() => "PlaylistController playlist=" + (currentPlaylist ?? "-") + " volume=" + volume;
    }
}
