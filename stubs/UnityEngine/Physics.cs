// Stand-in for UnityEngine's physics (PhysX is not rebuilt): colliders are oriented boxes, rays hit the
// nearest enabled collider of an active object on the mask (triggers included), bodies fall under
// gravity and stop at the first solid collider they meet (handing their momentum to a free body they
// hit) or slide with friction on one they rest on, the character controller slides axis by axis, and
// trigger/collision messages go to both objects each fixed step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int NameToLayer(string n) => Array.IndexOf(Physics.layerNames, n);
        public static string LayerToName(int l) => l >= 0 && l < 32 ? Physics.layerNames[l] ?? "" : "";
        public static int GetMask(params string[] names) { int m = 0; foreach (var n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic, ContinuousSpeculative }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        /// <summary>
        /// Always the collider's own transform in this stub; Unity gives the transform of the
        /// attached Rigidbody when there is one.
        /// </summary>
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
        public Vector3 relativeVelocity;
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public CharacterController controller;
        public Vector3 point, normal, moveDirection;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }

    public struct Bounds
    {
        public Vector3 min, max;
        public Vector3 center => (min + max) / 2;
        public Vector3 size => max - min;
        internal bool Overlaps(Bounds o) { const float e = 1e-4f; return min.x < o.max.x - e && max.x > o.min.x + e && min.y < o.max.y - e && max.y > o.min.y + e && min.z < o.max.z - e && max.z > o.min.z + e; }
    }

    public class Collider : Component
    {
        bool _enabled = true;
        public bool enabled { get => _enabled; set => _enabled = value; }
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal virtual Vector3 LocalSize => size;
        int boundsFrame = -1;
        Bounds cached;
        Rigidbody body;
        bool moves;
        /// <summary>The bounds as of this frame for colliders that only scripts move; fresh for bodies and controllers.</summary>
        internal Bounds FrameBounds
        {
            get
            {
                if (boundsFrame != Time.frameCount)
                {
                    body = attachedRigidbody; moves = this is CharacterController || (body != null && !body.isKinematic);
                    cached = bounds; boundsFrame = Time.frameCount;
                    return cached;
                }
                return moves ? bounds : cached;
            }
        }
        internal Rigidbody FrameBody { get { if (boundsFrame != Time.frameCount) _ = FrameBounds; return body; } }
        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;
        internal Vector3 WorldCenter => transform.TransformPoint(center);
        internal Vector3 Half { get { var s = Vector3.Scale(transform.lossyScale, LocalSize) / 2; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
        public Bounds bounds
        {
            get
            {
                Quaternion r = transform.rotation; Vector3 h = Half, c = WorldCenter, ext = Vector3.zero;
                Vector3 ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward;
                for (int i = 0; i < 3; i++) ext[i] = Math.Abs(ax[i]) * h.x + Math.Abs(ay[i]) * h.y + Math.Abs(az[i]) * h.z;
                return new Bounds { min = c - ext, max = c + ext };
            }
        }
        internal bool Ray(Vector3 o, Vector3 d, float max, out float dist)
        {
            dist = 0;
            Quaternion inv = Quaternion.Inverse(transform.rotation);
            Vector3 p = inv * (o - WorldCenter), dir = inv * d, h = Half;
            float tmin = 0, tmax = max;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-8f) { if (p[i] < -h[i] || p[i] > h[i]) return false; continue; }
                float t1 = (-h[i] - p[i]) / dir[i], t2 = (h[i] - p[i]) / dir[i];
                if (t1 > t2) { var x = t1; t1 = t2; t2 = x; }
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            if (tmin <= 0) return false;   // a ray that starts inside a collider does not hit it
            dist = tmin; return true;
        }
        public override string ToString() => GetType().Name + " enabled=" + enabled + " isTrigger=" + isTrigger;
    }
    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { }

    public class CharacterController : Collider
    {
        public float height = 2, radius = 0.5f, stepOffset = 0.3f;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        internal override Vector3 LocalSize => new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2);
        /// <summary>
        /// Move returns nothing here, while Unity's returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion)
        {
            if (!Live) return;
            Vector3 start = transform.position;
            var touched = new List<Collider>();
            foreach (var c in Physics.Blockers(this).Where(c => c.attachedRigidbody == null || c.attachedRigidbody.isKinematic).ToList()) Depenetrate(c.bounds);
            var already = Physics.Blockers(this).ToList();
            bool grounded = false;
            foreach (int axis in new[] { 1, 0, 2 })
            {
                if (motion[axis] == 0) continue;
                Vector3 step = Vector3.zero; step[axis] = motion[axis];
                transform.position += step;
                var hit = Physics.Blockers(this).Where(c => !already.Contains(c)).ToList();
                // The controller steps up onto solids and loose bodies, not onto a ragdoll's free bones, which give way.
                if (hit.Count > 0 && axis != 1 && !hit.Any(Ragdoll))
                {
                    transform.position += Vector3.up * stepOffset;
                    if (!Physics.Blockers(this).Any(c => !already.Contains(c))) continue;
                    transform.position -= Vector3.up * stepOffset;
                }
                if (hit.Count > 0)
                {
                    transform.position -= step;
                    touched.AddRange(hit);
                    if (axis == 1 && motion.y < 0) grounded = true;
                }
            }
            isGrounded = grounded;
            velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
            foreach (var c in touched.Distinct())
                Engine.SendToAll(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = c, controller = this, point = c.bounds.center, moveDirection = motion.normalized });
        }
        static bool Ragdoll(Collider c) { var r = c.attachedRigidbody; return r != null && !r.isKinematic && r.transform.root.GetComponentsInChildren<Rigidbody>().Length > 1; }
        /// <summary>Pushes the controller out of a solid box along the shortest way, upward when even.</summary>
        void Depenetrate(Bounds b)
        {
            Bounds a = bounds;
            var pushes = new[] { new Vector3(0, b.max.y - a.min.y, 0), new Vector3(0, b.min.y - a.max.y, 0), new Vector3(b.max.x - a.min.x, 0, 0),
                new Vector3(b.min.x - a.max.x, 0, 0), new Vector3(0, 0, b.max.z - a.min.z), new Vector3(0, 0, b.min.z - a.max.z) };
            transform.position += pushes.OrderBy(p => p.magnitude).First();
        }
        public override string ToString() => "CharacterController enabled=" + enabled + " grounded=" + isGrounded + " height=" + height;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity = true;
        /// <summary>
        /// angularVelocity is only stored and zeroed on contact in this stub; it never turns the
        /// body, unlike Unity.
        /// </summary>
        public Vector3 velocity, angularVelocity;
        public float mass = 1;
        public CollisionDetectionMode collisionDetectionMode;
        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: velocity += f / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += f * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += f / mass; break;
                default: velocity += f; break;
            }
        }
        public override string ToString() => "Rigidbody kinematic=" + isKinematic + " gravity=" + useGravity + " velocity=" + velocity;
    }

    public class SpringJoint : Component
    {
        public Rigidbody connectedBody;
        /// <summary>
        /// autoConfigureConnectedAnchor is never read in this stub, and no anchors exist: the
        /// spring always pulls the connected body toward the joint object's position.
        /// </summary>
        public bool autoConfigureConnectedAnchor = true;
        public float spring = 10, damper = 0.2f;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public static string[] layerNames = new string[32];
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        internal static readonly List<SpringJoint> joints = new List<SpringJoint>();
        static readonly bool[,] ignored = new bool[32, 32];
        static HashSet<(Collider, Collider)> triggerPairs = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        public const int DefaultRaycastLayers = ~(1 << 2);

        internal static void Reset()
        {
            colliders.Clear(); bodies.Clear(); joints.Clear(); triggerPairs.Clear(); contacts.Clear();
            Array.Clear(ignored, 0, ignored.Length);
            layerNames = new string[32]; layerNames[0] = "Default"; layerNames[1] = "TransparentFX"; layerNames[2] = "Ignore Raycast"; layerNames[4] = "Water"; layerNames[5] = "UI";
        }
        static Physics() { Reset(); }

        public static void IgnoreLayerCollision(int a, int b, bool ignore = true) { ignored[a, b] = ignore; ignored[b, a] = ignore; }

        public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit, float max = float.PositiveInfinity, int mask = DefaultRaycastLayers)
        {
            hit = default; float best = max; d = d.normalized;
            foreach (var c in colliders.ToList())
            {
                if (!c.Live || (mask & (1 << c.gameObject.layer)) == 0) continue;
                // The normal is always the reversed ray direction in this stub, unlike Unity,
                // which gives the surface normal at the hit point.
                if (c.Ray(o, d, best, out float t) && t <= best) { best = t; hit = new RaycastHit { collider = c, distance = t, point = o + d * t, normal = -d }; }
            }
            return hit.collider != null;
        }
        public static bool Raycast(Vector3 o, Vector3 d, float max = float.PositiveInfinity, int mask = DefaultRaycastLayers) => Raycast(o, d, out _, max, mask);
        public static bool Raycast(Ray r, out RaycastHit hit, float max = float.PositiveInfinity, int mask = DefaultRaycastLayers) => Raycast(r.origin, r.direction, out hit, max, mask);
        public static bool Linecast(Vector3 a, Vector3 b, int mask = DefaultRaycastLayers) => Raycast(a, b - a, (b - a).magnitude, mask);
        public static bool Linecast(Vector3 a, Vector3 b, out RaycastHit hit, int mask = DefaultRaycastLayers) => Raycast(a, b - a, out hit, (b - a).magnitude, mask);

        /// <summary>The solid colliders that the given one overlaps now.</summary>
        internal static IEnumerable<Collider> Blockers(Collider a)
        {
            Bounds ab = a.bounds; Rigidbody ra = a.attachedRigidbody; int la = a.gameObject.layer;
            var found = new List<Collider>();
            foreach (var b in colliders)
            {
                if (a == b || b.isTrigger || ignored[la, b.gameObject.layer] || !b.Live || !ab.Overlaps(b.FrameBounds)) continue;
                var rb = b.FrameBody;
                if (ra != null && rb != null && (ra == rb || a.transform.root == b.transform.root)) continue;
                if (a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform)) continue;
                found.Add(b);
            }
            return found;
        }
        static bool IsChildOf(this Transform t, Transform p) { for (var x = t.parent; x != null; x = x.parent) if (x == p) return true; return false; }

        /// <summary>One fixed step: springs, bodies, then trigger enter/stay/exit.</summary>
        internal static void Step(float dt)
        {
            foreach (var j in joints.ToList())
                if (j.gameObject.activeInHierarchy && j.connectedBody && !j.connectedBody.isKinematic)
                {
                    var b = j.connectedBody;
                    b.velocity += (j.transform.position - b.transform.position) * j.spring * dt - b.velocity * j.damper * dt;
                }
            foreach (var b in bodies.ToList())
            {
                if (b.destroyed || b.isKinematic || !b.gameObject.activeInHierarchy) continue;
                if (b.useGravity) b.velocity += gravity * dt;
                var own = b.gameObject.GetComponents<Collider>().Where(c => c.Live && !c.isTrigger).ToList();
                var before = own.SelectMany(c => Blockers(c).Select(x => (c, x))).ToList();
                // A body that is not Discrete moves in slices no longer than its smallest half size, so it stops at
                // the first collider on its path instead of passing through a thin one.
                Vector3 move = b.velocity * dt;
                int slices = 1;
                if (b.collisionDetectionMode != CollisionDetectionMode.Discrete && own.Count > 0)
                {
                    float half = own.Min(c => Math.Min(c.Half.x, Math.Min(c.Half.y, c.Half.z)));
                    if (half > 0) slices = Math.Max(1, (int)Math.Ceiling(move.magnitude / half));
                }
                List<(Collider, Collider)> Hits() => own.SelectMany(c => Blockers(c).Select(x => (c, x))).Where(p => !before.Contains(p)).ToList();
                var now = new List<(Collider, Collider)>();
                var touching = new HashSet<(Collider, Collider)>();
                for (int i = 0; i < slices && now.Count == 0; i++)
                {
                    b.transform.position += move / slices;
                    now = Hits();
                    // On a support it already rests on, the body slides: its fall into the support is dropped.
                    if (now.Count > 0 && move.y < 0 && now.All(contacts.Contains))
                    {
                        b.transform.position -= new Vector3(0, move.y / slices, 0);
                        if (Hits().Count > 0) { b.transform.position += new Vector3(0, move.y / slices, 0); break; }
                        touching.UnionWith(now);
                        now.Clear(); move.y = 0; b.velocity.y = 0;
                    }
                }
                if (touching.Count > 0)
                {
                    // Friction on the support slows the slide.
                    float speed = b.velocity.magnitude, loss = 6 * dt;
                    b.velocity = speed <= loss ? Vector3.zero : b.velocity * (1 - loss / speed);
                }
                touching.UnionWith(now);
                if (now.Count > 0)
                {
                    var rel = b.velocity;
                    // Back out of the slice, then close in on the contact by halves so that the body rests against it.
                    Vector3 back = move / slices;
                    b.transform.position -= back;
                    for (int k = 0; k < 8; k++) { back /= 2; b.transform.position += back; if (Hits().Count > 0) b.transform.position -= back; }
                    b.velocity = Vector3.zero; b.angularVelocity = Vector3.zero;
                    // A free body that is hit takes on the momentum of the body that hit it.
                    foreach (var o in now.Select(p => p.Item2.FrameBody).Where(o => o != null && o != b && !o.isKinematic).Distinct()) o.velocity += rel * (b.mass / o.mass);
                    foreach (var p in now)
                        if (!contacts.Contains(p))
                        {
                            // This Collision carries only the other collider and a relative
                            // velocity, with no contact points as Unity supplies, and both objects
                            // get the same relativeVelocity.
                            Engine.SendToAll(p.Item1.gameObject, "OnCollisionEnter", new Collision { collider = p.Item2, relativeVelocity = rel });
                            Engine.SendToAll(p.Item2.gameObject, "OnCollisionEnter", new Collision { collider = p.Item1, relativeVelocity = rel });
                        }
                }
                contacts.RemoveWhere(p => own.Contains(p.Item1) && !touching.Contains(p) && !before.Contains(p));
                foreach (var p in touching) contacts.Add(p);
            }
            var pairs = new HashSet<(Collider, Collider)>();
            var live = colliders.Where(c => c.Live).ToList();
            var withBody = new HashSet<GameObject>(bodies.Where(b => !b.destroyed).Select(b => b.gameObject));
            bool HasBody(Transform x) { for (; x != null; x = x.parent) if (withBody.Contains(x.gameObject)) return true; return false; }
            var movers = live.Where(c => c is CharacterController || HasBody(c.transform)).ToList();
            foreach (var t in live.Where(c => c.isTrigger))
                foreach (var m in movers)
                    if (m != t && !ignored[t.gameObject.layer, m.gameObject.layer] && t.FrameBounds.Overlaps(m.FrameBounds)) pairs.Add((t, m));
            foreach (var p in pairs)
            {
                string msg = triggerPairs.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter";
                Engine.SendToAll(p.Item1.gameObject, msg, p.Item2);
                Engine.SendToAll(p.Item2.gameObject, msg, p.Item1);
            }
            foreach (var p in triggerPairs.Where(p => !pairs.Contains(p) && p.Item1.Live && p.Item2.Live))
            {
                Engine.SendToAll(p.Item1.gameObject, "OnTriggerExit", p.Item2);
                Engine.SendToAll(p.Item2.gameObject, "OnTriggerExit", p.Item1);
            }
            triggerPairs = pairs;
        }
    }
}
