// The host: project settings (layers), the scenes in build order, and the typed commands.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    public static class Host
    {
        public static bool Quit => Engine.QuitRequested;
        /// <summary>
        /// Start writes these into slots 8 onward, so Jugador becomes layer 8, Estatico 9, and
        /// Enemigo, the eleventh name, layer 18.
        /// </summary>
        static readonly string[] Layers = { "Jugador", "Estatico", "Elemento", "ElementoConColision", "RealTimeLight", "Fantasma", "PisoAgente", "PisoAgenteFantasma", "Hueso", "Techo", "Enemigo" };

        /// <summary>Fresh engine state, the project's layers, the scenes by build index, then the boot scene.</summary>
        public static void Start()
        {
            Engine.Reset();
            DG.Tweening.DOTween.KillAll();
            IronSourceEvents.Clear();
            for (int i = 0; i < Layers.Length; i++) Physics.layerNames[8 + i] = Layers[i];
            // The layer collision matrix: items pass the enemy's body capsule and meet its bones, on Elemento or lit on RealTimeLight,
            // and the enemy's capsule and the player's pass each other (the enemy reaches the player by distance).
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Enemigo"), LayerMask.NameToLayer("Elemento"));
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Enemigo"), LayerMask.NameToLayer("RealTimeLight"));
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Enemigo"), LayerMask.NameToLayer("Jugador"));
            // The list position is the build index: Boot is 0, EscenaMenu 1, EscenaPatio 2,
            // EscenaJuego 3 and EscenaSalida 4.
            Engine.Scenes.Add(("Boot", Scenes.Boot));
            Engine.Scenes.Add(("EscenaMenu", Scenes.Menu));
            Engine.Scenes.Add(("EscenaPatio", Scenes.Patio));
            Engine.Scenes.Add(("EscenaJuego", Scenes.Juego));
            Engine.Scenes.Add(("EscenaSalida", Scenes.Salida));
            // The snapshot is taken before LoadNow(0), so any file the boot scene writes is
            // reported after the first command.
            archivos = Archivos();
            Engine.LoadNow(0);
        }

        // Files the game writes under its data folder (PlayerPrefs aside) are printed after each command.
        static System.Collections.Generic.Dictionary<string, (long, DateTime)> archivos;
        /// <summary>
        /// Maps each full path to its length and UTC write time. A missing data folder yields an
        /// empty map, and playerprefs.txt is always left out.
        /// </summary>
        static System.Collections.Generic.Dictionary<string, (long, DateTime)> Archivos() =>
            !System.IO.Directory.Exists(Application.persistentDataPath) ? new System.Collections.Generic.Dictionary<string, (long, DateTime)>() :
            System.IO.Directory.GetFiles(Application.persistentDataPath).Where(f => System.IO.Path.GetFileName(f) != "playerprefs.txt")
                .ToDictionary(f => f, f => (new System.IO.FileInfo(f).Length, System.IO.File.GetLastWriteTimeUtc(f)));

        /// <summary>
        /// Parsing is culture-invariant, so 0.5 reads the same under every locale. Malformed text
        /// throws, and Do logs that through Debug.LogException.
        /// </summary>
        static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        public static void Do(string line)
        {
            // A null separator splits on any whitespace, and RemoveEmptyEntries drops the gaps, so
            // repeated spaces do no harm. A blank line returns before the file check.
            var a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) return;
            // Argumentos holds the count after the command word. drag needs 3, so "drag Obj 1" has
            // a.Length 3, which is not above 3, and is rejected. Commands without an entry, such
            // as quit, skip this check, and extra words are ignored.
            if (Argumentos.TryGetValue(a[0], out int n) && a.Length <= n) { Engine.Log("[host] missing argument: " + line); return; }
            try
            {
                switch (a[0])
                {
                    case "tap": Tap(Need(a[1])); break;
                    case "pick": { var d = Need(a[1]).GetComponent<TMP_Dropdown>(); if (d == null) Engine.Log("[host] " + a[1] + " is no dropdown"); else d.value = int.Parse(a[2]); break; }
                    // Each drag command calls OnBeginDrag and then OnDrag on every handler, with
                    // only delta set. OnEndDrag comes only from release.
                    case "drag":
                        {
                            var g = Need(a[1]);
                            var e = new PointerEventData { delta = new Vector2(F(a[2]), F(a[3])) };
                            foreach (var h in g.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(e);
                            foreach (var h in g.GetComponents<IDragHandler>()) h.OnDrag(e);
                            break;
                        }
                    case "release": { var g = Need(a[1]); foreach (var h in g.GetComponents<IEndDragHandler>()) h.OnEndDrag(new PointerEventData()); break; }
                    case "key": Input.Press(a[1]); Engine.Frame(); break;
                    case "hold": Input.Press(a[1], F(a[2])); Engine.Run(F(a[2])); break;
                    // This only moves the pointer position; no frame runs.
                    case "mouse": Input.mousePosition = new Vector3(F(a[1]), F(a[2]), 0); break;
                    case "wait": Engine.Run(F(a[1])); break;
                    case "show": Show(Need(a[1])); break;
                    case "pause":
                        // Only the word "on" sends true; any other word sends false.
                        foreach (var mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()) Engine.Send(mb, "OnApplicationPause", a[1] == "on");
                        break;
                    case "quit": Engine.QuitRequested = true; break;
                    default: Engine.Log("[host] unknown command: " + a[0]); break;
                }
            }
            catch (HostError e) { Engine.Log("[host] " + e.Message); }
            catch (Exception e) { Debug.LogException(e); }
            var ahora = Archivos();
            // A file is reported when it is new or when its length or write time has changed. A
            // deleted file is not reported.
            foreach (var f in ahora) if (!archivos.TryGetValue(f.Key, out var antes) || antes != f.Value) Engine.Log("[file] " + f.Key);
            archivos = ahora;
        }

        static readonly System.Collections.Generic.Dictionary<string, int> Argumentos = new System.Collections.Generic.Dictionary<string, int>
            { ["tap"] = 1, ["pick"] = 2, ["drag"] = 3, ["release"] = 1, ["key"] = 1, ["hold"] = 2, ["mouse"] = 2, ["wait"] = 1, ["show"] = 1, ["pause"] = 1 };
        class HostError : Exception { public HostError(string m) : base(m) { } }
        /// <summary>
        /// GameObject.Find only sees active objects, so an object under an inactive parent is
        /// reported as missing.
        /// </summary>
        static GameObject Need(string name) => GameObject.Find(name) ?? throw new HostError("no active object named " + name);

        public static void Tap(GameObject g)
        {
            // A UI control whose Image is off takes no pointer event, as in the engine.
            var img = g.GetComponent<Image>();
            if (img != null && !img.enabled) { Engine.Log("[host] " + g.name + " takes no tap: its image is off"); return; }
            var e = new PointerEventData { position = new Vector2(Screen.width / 2, Screen.height / 2) };
            // Pointer-down handlers run even when the Button or Toggle is not interactable; only
            // the click and the toggle flip check interactable.
            foreach (var h in g.GetComponents<IPointerDownHandler>()) h.OnPointerDown(e);
            var b = g.GetComponent<Button>(); if (b != null && b.interactable) b.onClick.Invoke();
            var t = g.GetComponent<Toggle>(); if (t != null && t.interactable) t.isOn = !t.isOn;
        }

        static void Show(GameObject g)
        {
            var t = g.transform;
            Engine.Log(g.name + ": active=" + g.activeInHierarchy + " position=" + t.position + " rotation=" + t.eulerAngles + " layer=" + LayerMask.LayerToName(g.layer) + " tag=" + g.tag);
            // Skip(1) leaves out the Transform, the first component, whose values the line above
            // already prints.
            foreach (var c in g.GetComponents<Component>().Skip(1)) Engine.Log("  " + Describe(c));
        }
        static string Describe(Component c)
        {
            var type = c.GetType();
            // && binds tighter than ||. Any type from Host's assembly uses its own ToString, while
            // a type from the engine's assembly does so only when it overrides ToString below
            // UnityEngine.Object.
            if (type.Assembly == typeof(Host).Assembly || type.Assembly == typeof(Engine).Assembly && type.GetMethod("ToString").DeclaringType != typeof(UnityEngine.Object)) return c.ToString();
            // Reflection keeps the fields declared in the component's own assembly whose type is
            // primitive, enum, string or Vector3. It drops compiler backing fields, whose names
            // contain k__.
            var fields = type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                .Where(f => f.DeclaringType.Assembly == type.Assembly && (f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string) || f.FieldType == typeof(Vector3)) && !f.Name.Contains("k__"))
                .Select(f => f.Name + "=" + Convert.ToString(f.GetValue(c), CultureInfo.InvariantCulture));
            return type.Name + (c is Behaviour b ? " enabled=" + b.enabled : "") + " " + string.Join(" ", fields);
        }
    }
}
