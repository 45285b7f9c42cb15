// Stand-in for UnityEngine's rendering, audio and animation parts. Nothing is drawn or heard: sounds,
// clips and captures are printed. Animation and Animator play the named clips that the scene gives
// (length, wrap mode, events sent by name to the object's components); they move nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { public AudioClip(string n) { name = n; } public float length = 1; }
    public class AudioListener : Behaviour { }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        /// <summary>
        /// Stays true after Play until Stop is called, because no clip ever finishes here; in Unity
        /// it turns false once the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Engine.Log("[sound] " + name + " plays " + (clip ? clip.name : "")); }
        public void Stop() { isPlaying = false; }
        protected override void OnEnabledChanged() => Engine.Log("[sound] " + name + (enabled ? " source on" : " source off"));
        /// <summary>
        /// Only logs a line, while Unity also creates a temporary game object with an AudioSource
        /// that plays the clip and is destroyed afterwards.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip c, Vector3 p, float v = 1) => Engine.Log("[sound] " + (c ? c.name : "(no clip)") + " at " + p);
        public override string ToString() => "AudioSource volume=" + volume.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) + " enabled=" + enabled;
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;
        public float floatParameter;
        public string stringParameter;
        public bool hasParameter;
    }

    public class AnimationClip : Object
    {
        public float length = 1;
        public WrapMode wrapMode = WrapMode.Once;
        public readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent e) => events.Add(e);
    }

    public class AnimationState
    {
        internal AnimationClip clip;
        public string name => clip.name;
        public float length => clip.length;
        public WrapMode wrapMode { get => clip.wrapMode; set => clip.wrapMode = value; }
        /// <summary>
        /// Neither field is read or advanced by the player, which keeps its own elapsed time in t;
        /// in Unity, time reports the playback position and speed scales it.
        /// </summary>
        public float time, speed = 1;
    }

    /// <summary>Shared clip player for Animation and Animator: advances one clip and fires its events.</summary>
    public abstract class ClipPlayer : MonoBehaviour
    {
        internal readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        internal AnimationState current;
        internal float t;
        public void AddClip(AnimationClip c, string n) { c.name = n; states[n] = new AnimationState { clip = c }; }
        public void AddClip(string n, float length, WrapMode wrap = WrapMode.Once, params AnimationEvent[] events)
        {
            var c = new AnimationClip { length = length, wrapMode = wrap }; c.events.AddRange(events); AddClip(c, n);
        }
        public string currentClip => current?.name;
        protected void PlayClip(string n)
        {
            states.TryGetValue(n, out var s);
            if (s == null) { s = new AnimationState { clip = new AnimationClip { name = n } }; }
            current = s; t = 0;
            Engine.Log("[anim] " + name + " plays " + n);
        }
        void LateUpdate()
        {
            if (current == null) return;
            float prev = t; t += Time.deltaTime;
            float len = Math.Max(current.length, 1e-4f);
            foreach (var e in current.clip.events.ToList())
            {
                bool hit = current.wrapMode == WrapMode.Loop ? Crossed(prev % len, prev % len + (t - prev), e.time, len) : prev < e.time && t >= e.time;
                if (hit) Fire(e);
                if (current == null) return;
            }
            if (current.wrapMode != WrapMode.Loop && t >= len && current.wrapMode != WrapMode.ClampForever) Finished();
        }
        static bool Crossed(float a, float b, float at, float len) => (a < at && b >= at) || (b >= len && b - len >= at);
        void Fire(AnimationEvent e)
        {
            foreach (var mb in gameObject.GetComponents<MonoBehaviour>().ToList())
            {
                var m = Engine.FindMethod(mb.GetType(), e.functionName);
                if (m == null) continue;
                var p = m.GetParameters();
                object arg = p.Length == 0 ? null : p[0].ParameterType == typeof(int) ? e.intParameter : p[0].ParameterType == typeof(float) ? (object)e.floatParameter : e.stringParameter;
                Engine.Send(mb, e.functionName, p.Length == 0 ? new object[0] : new[] { arg });
            }
        }
        protected virtual void Finished() { }
        public override string ToString() => GetType().Name + " enabled=" + enabled + " clip=" + (current?.name ?? "-");
    }

    public class Animation : ClipPlayer
    {
        public AnimationState this[string n] { get { states.TryGetValue(n, out var s); return s; } }
        public bool isPlaying => current != null;
        /// <summary>
        /// Returns true for any name, and an unknown name plays an empty clip of the default
        /// one-second length; Unity returns false when no clip by that name exists.
        /// </summary>
        public bool Play(string n) { PlayClip(n); return true; }
        /// <summary>
        /// The fade length is ignored and the clip starts at once, with no blending.
        /// </summary>
        public void CrossFade(string n, float fade = 0.3f) => PlayClip(n);
        public void Stop() { current = null; }
        protected override void Finished() { }
    }

    public class Animator : ClipPlayer
    {
        /// <summary>The controller's entry state, played when the animator is enabled or rebound.</summary>
        public string defaultClip;
        void OnEnable() { if (current == null && defaultClip != null) PlayClip(defaultClip); }
        /// <summary>
        /// Layer and normalizedTime are ignored, so playback always restarts at time zero.
        /// </summary>
        public void Play(string n, int layer = -1, float normalizedTime = 0) => PlayClip(n);
        public void Rebind() { current = null; t = 0; if (enabled && defaultClip != null) PlayClip(defaultClip); }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, farClipPlane = 1000;
        /// <summary>
        /// Falls back to whatever FindObjectOfType returns when no enabled camera is tagged
        /// MainCamera; Unity's Camera.main gives null in that case.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")) ?? Object.FindObjectOfType<Camera>();
        public Ray ScreenPointToRay(Vector3 p)
        {
            float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
            float nx = (p.x / Screen.width * 2 - 1) * h * aspect, ny = (p.y / Screen.height * 2 - 1) * h;
            return new Ray(transform.position, transform.rotation * new Vector3(nx, ny, 1));
        }
        public override string ToString() => "Camera fov=" + fieldOfView + " far=" + farClipPlane;
    }
    public class Canvas : Behaviour
    {
        protected override void OnEnabledChanged() => Engine.Log("[canvas] " + name + (enabled ? " shown" : " hidden"));
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string n) { name = n; }
        public override string ToString() => name;
    }
    public class Renderer : Behaviour
    {
        public Material[] materials = new Material[0];
        /// <summary>
        /// The getter returns the shared first material itself, while Unity hands back a copy
        /// instanced for this renderer.
        /// </summary>
        public Material material { get => materials.FirstOrDefault(); set => materials = new[] { value }; }
        public override string ToString() => GetType().Name + " enabled=" + enabled + " materials=[" + string.Join(", ", materials.Select(m => m?.name)) + "]";
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer
    {
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        public void SetBlendShapeWeight(int i, float w) => weights[i] = w;
    }
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Engine.Log("[particles] " + name + " play"); }
        public void Stop() { isPlaying = false; Engine.Log("[particles] " + name + " stop"); }
        public override string ToString() => "ParticleSystem playing=" + isPlaying;
    }
    public class Sprite : Object { public Sprite(string n) { name = n; } }

    public enum TextureFormat { RGB24, RGBA32 }
    /// <summary>No renderer here: a read texture is a blank placeholder, encoded as a real PNG.</summary>
    public class Texture2D : Object
    {
        public readonly int width, height;
        public Texture2D(int w, int h, TextureFormat f = TextureFormat.RGBA32, bool mip = false) { width = w; height = h; }
        /// <summary>
        /// Copies nothing, so the encoded PNG stays all black.
        /// </summary>
        public void ReadPixels(Rect r, int x, int y) { }
        public void Apply() { }
        public byte[] EncodeToPNG() => Png.Blank(width, height);
    }
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string path)
        {
            // Writes an all-black PNG of the Screen size immediately, never the rendered frame.
            File.WriteAllBytes(path, Png.Blank(Screen.width, Screen.height));
        }
    }
    static class Png
    {
        public static byte[] Blank(int w, int h)
        {
            var raw = new MemoryStream();
            using (var z = new System.IO.Compression.ZLibStream(raw, System.IO.Compression.CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + w * 3];
                for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
            }
            var o = new MemoryStream();
            o.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13]; Be(ihdr, 0, w); Be(ihdr, 4, h); ihdr[8] = 8; ihdr[9] = 2;
            Chunk(o, "IHDR", ihdr); Chunk(o, "IDAT", raw.ToArray()); Chunk(o, "IEND", new byte[0]);
            return o.ToArray();
        }
        static void Be(byte[] b, int i, int v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var len = new byte[4]; Be(len, 0, data.Length); s.Write(len);
            var td = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray(); s.Write(td);
            uint c = 0xffffffff;
            foreach (var b in td) { c ^= b; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xedb88320 ^ (c >> 1) : c >> 1; }
            var cb = new byte[4]; Be(cb, 0, (int)~c); s.Write(cb);
        }
    }
}

namespace UnityEngine
{
    public struct Keyframe { public float time, value; public Keyframe(float t, float v) { time = t; value = v; } }
    /// <summary>Evaluated between its keys by a smooth step, the shape of the curves the scenes use.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] k) { keys = k; }
        public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
        /// <summary>
        /// Each segment eases by 3k²−2k³ and ignores tangents, which matches Unity only where both
        /// keys have flat tangents, as EaseInOut's do. For example, halfway between keys valued 0
        /// and 1 gives 0.5, and a quarter of the way gives 0.15625.
        /// </summary>
        public float Evaluate(float t)
        {
            if (keys == null || keys.Length == 0) return t;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                {
                    float k = (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
                    k = k * k * (3 - 2 * k);
                    return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * k;
                }
            return keys[keys.Length - 1].value;
        }
    }
}
