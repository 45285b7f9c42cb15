// Stand-in for UnityEngine's services: Input (fed by the host's typed commands), Application,
// PlayerPrefs (kept in a file under Application.persistentDataPath), QualitySettings, RenderSettings,
// Cursor, Screen, JsonUtility, SceneManagement and the Android Java bridge (which only prints calls).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, Space, Escape, Return, F1, UpArrow, DownArrow, LeftArrow, RightArrow, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public static class Input
    {
        static readonly HashSet<string> down = new HashSet<string>(), held = new HashSet<string>();
        static readonly Dictionary<string, float> holdUntil = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        internal static void Reset() { down.Clear(); held.Clear(); holdUntil.Clear(); mousePosition = Vector3.zero; }
        static string Norm(string k) => k.ToLowerInvariant();
        static string Name(KeyCode k) => k == KeyCode.UpArrow ? "up" : k == KeyCode.DownArrow ? "down" : k == KeyCode.LeftArrow ? "left" : k == KeyCode.RightArrow ? "right" : Norm(k.ToString());
        /// <summary>Host: the key goes down this frame; held for the given seconds of real frames.</summary>
        public static void Press(string key, float seconds = 0)
        {
            key = Norm(key); down.Add(key); held.Add(key);
            holdUntil[key] = Time.unscaledTime + seconds;
        }
        internal static void EndFrame()
        {
            down.Clear();
            foreach (var k in holdUntil.Where(p => Time.unscaledTime >= p.Value).Select(p => p.Key).ToList()) { held.Remove(k); holdUntil.Remove(k); }
        }
        /// <summary>
        /// An unknown key name gives false in this stub, unlike Unity, which throws for a name it
        /// does not know.
        /// </summary>
        public static bool GetKeyDown(string k) => down.Contains(Norm(k));
        public static bool GetKeyDown(KeyCode k) => down.Contains(Name(k));
        public static bool GetKey(string k) => held.Contains(Norm(k));
        public static bool GetKey(KeyCode k) => held.Contains(Name(k));
        /// <summary>
        /// Always 0 here for every name, unlike Unity, which reads the configured axis and throws
        /// for one that is not set up.
        /// </summary>
        public static float GetAxis(string axis) => 0;
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, OSXPlayer, WindowsPlayer }

    public static class Application
    {
        public static string persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ucad-game");
        /// <summary>
        /// Fixed at LinuxPlayer in this stub whatever the host system is.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate = -1;
        /// <summary>
        /// Only logs the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Engine.Log("[url] " + url);
        /// <summary>
        /// Only logs and raises a flag for the host; no process exits here.
        /// </summary>
        public static void Quit() { Engine.Log("[quit]"); Engine.QuitRequested = true; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;
        static string loadedFrom;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");
        static Dictionary<string, string> Data
        {
            get
            {
                if (data == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath; data = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (var l in File.ReadAllLines(FilePath)) { int i = l.IndexOf('='); if (i > 0) data[l.Substring(0, i)] = l.Substring(i + 1); }
                }
                return data;
            }
        }
        /// <summary>
        /// Each set rewrites the whole file at once, unlike Unity, which keeps changes in memory
        /// until Save or quit.
        /// </summary>
        static void Set(string k, string v)
        {
            Data[k] = v;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Data.Select(p => p.Key + "=" + p.Value));
        }
        public static bool HasKey(string k) => Data.ContainsKey(k);
        public static void SetInt(string k, int v) => Set(k, v.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string k, float v) => Set(k, v.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string k, string v) => Set(k, v);
        public static int GetInt(string k, int d = 0) => Data.TryGetValue(k, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int r) ? r : d;
        public static float GetFloat(string k, float d = 0) => Data.TryGetValue(k, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float r) ? r : d;
        public static string GetString(string k, string d = "") => Data.TryGetValue(k, out var v) ? v : d;
    }

    public static class QualitySettings
    {
        public static int level = 2;
        public static void SetQualityLevel(int l) { level = l; }
        public static int GetQualityLevel() => level;
    }

    public enum FogMode { Linear, Exponential, ExponentialSquared }
    public static class RenderSettings
    {
        public static bool fog;
        public static FogMode fogMode;
        public static float fogStartDistance, fogEndDistance;
    }

    public enum CursorLockMode { None, Locked, Confined }
    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class JsonUtility
    {
        static readonly System.Text.Json.JsonSerializerOptions opts = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => System.Text.Json.JsonSerializer.Deserialize<T>(json, opts);
    }

    /// <summary>The Android Java bridge: calls are printed, nothing runs.</summary>
    public class AndroidJavaClass : IDisposable
    {
        readonly string cls;
        public AndroidJavaClass(string className) { cls = className; }
        public void CallStatic(string method, params object[] args) => Engine.Log("[android] " + cls + "." + method + "(" + string.Join(", ", args) + ")");
        public void Dispose() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }
    public static class SceneManager
    {
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        internal static void ClearHandlers() { sceneLoaded = null; }
        internal static void RaiseLoaded(int i) => sceneLoaded?.Invoke(new Scene { buildIndex = i, name = Engine.Scenes[i].name }, LoadSceneMode.Single);
        public static void LoadScene(int index) => Engine.RequestScene(index);
        public static void LoadScene(string name)
        {
            int i = Engine.SceneIndex(name);
            if (i < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            else Engine.RequestScene(i);
        }
        public static AsyncOperation LoadSceneAsync(string name)
        {
            var op = new AsyncOperation { sceneIndex = Engine.SceneIndex(name) };
            Engine.Log("[scene] loading " + name + " in the background");
            Engine.asyncLoads.Add(op);
            return op;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 a);
    public delegate void UnityAction<T0, T1>(T0 a, T1 b);
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction a) => calls.Add(a);
        public void Invoke() { foreach (var c in calls.ToList()) c(); }
    }
    public class UnityEvent<T>
    {
        readonly List<UnityAction<T>> calls = new List<UnityAction<T>>();
        public void AddListener(UnityAction<T> a) => calls.Add(a);
        public void Invoke(T v) { foreach (var c in calls.ToList()) c(v); }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string n) { } }
}
