// Helpers that build scene objects in code, as a scene file would hold them.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    static class B
    {
        /// <summary>
        /// Parenting passes worldPositionStays false, so pos is a local position under the parent
        /// and a world position only when there is no parent. Activation comes last, after
        /// parenting and placement.
        /// </summary>
        public static GameObject Obj(string name, Transform parent = null, Vector3? pos = null, bool active = true)
        {
            var g = new GameObject(name);
            if (parent != null) g.transform.SetParent(parent, false);
            if (pos.HasValue) g.transform.localPosition = pos.Value;
            g.SetActive(active);
            return g;
        }
        /// <summary>
        /// The null-conditional lets At build root objects. Unlike Obj, it always takes a position.
        /// </summary>
        public static GameObject At(string name, Vector3 pos, GameObject parent = null, bool active = true) => Obj(name, parent?.transform, pos, active);
        /// <summary>
        /// This overload reads parent.transform directly, so it needs a real parent; At is the form
        /// that accepts null.
        /// </summary>
        public static GameObject Obj(string name, GameObject parent, Vector3? pos = null, bool active = true) => Obj(name, parent.transform, pos, active);
        /// <summary>
        /// init runs on the new component before it is returned, so a caller can set its fields
        /// inside one chained expression.
        /// </summary>
        public static T Add<T>(this GameObject g, Action<T> init = null) where T : Component
        {
            var c = g.AddComponent<T>();
            init?.Invoke(c);
            return c;
        }
        /// <summary>
        /// The tag is only written when one is given; otherwise the object keeps the tag it had.
        /// </summary>
        public static GameObject Layer(this GameObject g, string layer, string tag = null)
        {
            g.layer = LayerMask.NameToLayer(layer);
            if (tag != null) g.tag = tag;
            return g;
        }
        public static GameObject Tag(this GameObject g, string tag) { g.tag = tag; return g; }
        public static BoxCollider Box(this GameObject g, Vector3 size, Vector3? center = null, bool trigger = false)
            => g.Add<BoxCollider>(c => { c.size = size; c.center = center ?? Vector3.zero; c.isTrigger = trigger; });
        /// <summary>
        /// Bodies are kinematic unless the caller passes false.
        /// </summary>
        public static Rigidbody Body(this GameObject g, bool kinematic = true)
            => g.Add<Rigidbody>(r => r.isKinematic = kinematic);

        /// <summary>
        /// The Image comes before the Button, and Host.Tap refuses any control whose Image is
        /// disabled.
        /// </summary>
        public static GameObject Button(string name, GameObject parent, UnityAction onClick, bool active = true)
        {
            var g = Obj(name, parent, null, active);
            g.Add<Image>();
            g.Add<Button>().onClick.AddListener(onClick);
            return g;
        }
        public static TextMeshProUGUI Text(string name, GameObject parent, string text = "", bool active = true)
        {
            var g = Obj(name, parent, null, active);
            var t = g.Add<TextMeshProUGUI>();
            t.text = text;
            return t;
        }
        /// <summary>
        /// active switches the whole object, while enabled switches only the Image, which is what
        /// Host.Tap checks before it takes a tap.
        /// </summary>
        public static GameObject Image(string name, GameObject parent, bool active = true, bool enabled = true)
        {
            var g = Obj(name, parent, null, active);
            g.Add<Image>().enabled = enabled;
            return g;
        }
        public static AnimationEvent Ev(float time, string fn, int arg = 0) => new AnimationEvent { time = time, functionName = fn, intParameter = arg };
    }
}
