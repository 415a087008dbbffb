// Stand-in for Unity's physics (UnityEngine), plain: colliders are world-space boxes; triggers, CharacterController.Move,
// Rigidbody velocity and gravity, and ray, box and sphere casts against those boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Intersects(Bounds b) =>
            min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
        public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        internal float distance;
        public Transform transform => collider?.transform;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        static readonly string[] names = new string[32];
        static LayerMask()
        {
            string[] fixedNames = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
                                    "Player", "Enemy", "Bullet", "Map", "Block", "Obstacle", "Pet", "Item", "Effect", "EnemyBomb" };
            Array.Copy(fixedNames, names, fixedNames.Length);
        }
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
        /// <summary>
        /// An unknown name gives NameToLayer -1, and 1 &lt;&lt; -1 sets bit 31 because C# uses only
        /// the low five bits of the shift count. Unity's GetMask skips names that are not defined.
        /// </summary>
        public static int GetMask(params string[] layers) => layers.Aggregate(0, (m, n) => m | 1 << NameToLayer(n));
    }


    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal virtual Vector3 localCenter => Vector3.zero;
        internal virtual Vector3 localSize => Vector3.one;
        /// <summary>The world box: centre and size turned by the transform (as an axis-aligned box) and scaled.</summary>
        public Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 s = t.lossyScale, size = Vector3.Scale(localSize, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
                Quaternion r = t.rotation;
                Vector3 ax = r * new Vector3(size.x, 0, 0), ay = r * new Vector3(0, size.y, 0), az = r * new Vector3(0, 0, size.z);
                Vector3 world = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                return new Bounds(t.TransformPoint(localCenter), world);
            }
        }
        internal bool live => enabled && alive && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 localCenter => center;
        internal override Vector3 localSize => size;
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2, skinWidth = 0.08f;
        public bool isGrounded { get; private set; }
        internal override Vector3 localCenter => center;
        internal override Vector3 localSize => new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2);

        /// <summary>Moves axis by axis, stopping at solid colliders; a blocked downward move grounds it.</summary>
        public void Move(Vector3 motion)
        {
            // In this stub Move returns nothing, sends no OnControllerColliderHit, and moves a box
            // that neither climbs steps nor slides on slopes. Unity's Move returns CollisionFlags,
            // sends that message for each collider hit, and uses stepOffset and slopeLimit.
            isGrounded = false;
            List<Collider> others = Physics.solids(this).ToList();
            foreach (int axis in new[] { 1, 0, 2 })
            {
                float d = motion[axis];
                if (d == 0) continue;
                Vector3 step = Vector3.zero;
                step[axis] = d;
                Bounds b = bounds;
                float allowed = d;
                foreach (Collider c in others)
                {
                    Bounds o = c.bounds;
                    if (!overlapsOther(b, o, axis)) continue;
                    float gap = d > 0 ? o.min[axis] - b.max[axis] : o.max[axis] - b.min[axis];
                    if (d > 0 && gap >= -1e-4f && gap < allowed) allowed = Math.Max(0, gap);
                    if (d < 0 && gap <= (axis == 1 ? skinWidth : 1e-4f) && gap > allowed) allowed = Math.Min(0, gap); // sunk into a floor by less than the skin: stands on it
                }
                if (axis == 1 && d < 0 && allowed != d) isGrounded = true;
                step[axis] = allowed;
                transform.position += step;
            }
        }
        static bool overlapsOther(Bounds a, Bounds b, int axis)
        {
            for (int i = 0; i < 3; i++)
                if (i != axis && (a.min[i] >= b.max[i] - 1e-4f || a.max[i] <= b.min[i] + 1e-4f)) return false;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true, isKinematic;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> colliding = new HashSet<(Collider, Collider)>();

        public static void IgnoreLayerCollision(int a, int b) { ignoredLayers.Add((a, b)); ignoredLayers.Add((b, a)); }
        public static void IgnoreCollision(Collider a, Collider b) => IgnoreCollision(a, b, true);
        public static void IgnoreCollision(Collider a, Collider b, bool ignore)
        {
            if (a == null || b == null) return;
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }
        // Colliders of one body never meet: under one root and the same Rigidbody or CharacterController, or neither (a
        // character carried by a platform it is parented to still meets the platform).
        static bool sameBody(Collider a, Collider b) => a.transform.root == b.transform.root && body(a) == body(b);
        static Component body(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
                else if (t.GetComponent<CharacterController>() is CharacterController cc) return cc;
            return null;
        }
        static bool ignores(Collider a, Collider b) => ignored.Contains((a, b)) || ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer));

        internal static List<Collider> all() => Engine.allObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<Collider>()).Where(c => c.live).ToList();
        internal static IEnumerable<Collider> solids(Collider mover) =>
            all().Where(c => c != mover && !c.isTrigger && !ignores(mover, c) && !c.transform.IsChildOf(mover.transform) && !mover.transform.IsChildOf(c.transform));

        internal static void reset() { ignored.Clear(); ignoredLayers.Clear(); touching.Clear(); colliding.Clear(); mouseDown = null; }

        static Collider mouseDown;
        /// <summary>Before Update, as Unity does: OnMouseDown, OnMouseDrag (while held), OnMouseUp and OnMouseUpAsButton for the
        /// left button and the nearest collider under the mouse seen from any enabled camera.</summary>
        internal static void sendMouseEvents()
        {
            if (!Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0)) return;
            Collider over = null;
            float nearest = float.MaxValue;
            foreach (GameObject g in Engine.allObjects().Where(g => g.activeInHierarchy))
                foreach (Camera cam in g.GetComponents<Camera>())
                {
                    if (!cam.enabled) continue;
                    Vector3 p = Input.mousePosition, origin = cam.ScreenToWorldPoint(new Vector3(p.x, p.y, 1e-3f));
                    var hits = cast(origin, cam.ScreenToWorldPoint(new Vector3(p.x, p.y, 1)) - origin, float.MaxValue, ~(1 << 2), Vector3.zero);
                    if (hits.Count > 0 && hits[0].distance < nearest) { nearest = hits[0].distance; over = hits[0].collider; }
                }
            if (Input.GetMouseButtonDown(0)) { mouseDown = over; if (over) tell(over, "OnMouseDown", null); }
            else if (Input.GetMouseButton(0) && mouseDown) tell(mouseDown, "OnMouseDrag", null);
            if (Input.GetMouseButtonUp(0) && mouseDown)
            {
                tell(mouseDown, "OnMouseUp", null);
                if (over == mouseDown) tell(mouseDown, "OnMouseUpAsButton", null);
                mouseDown = null;
            }
        }

        /// <summary>After Update: rigidbodies move, then trigger enter/stay/exit and collision enter are sent for overlapping pairs.</summary>
        internal static void step()
        {
            foreach (Rigidbody rb in Engine.allObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToArray())
            {
                if (rb.isKinematic) continue;
                // Velocity is stepped with the frame's deltaTime, with no drag or mass. Unity
                // simulates rigidbodies on the fixed timestep.
                if (rb.useGravity) rb.velocity += gravity * Time.deltaTime;
                rb.transform.position += rb.velocity * Time.deltaTime;
            }
            List<Collider> cs = all();
            var now = new HashSet<(Collider, Collider)>();
            var hitting = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    Collider a = cs[i], b = cs[j];
                    if (ignores(a, b) || sameBody(a, b)) continue;
                    if (!a.bounds.Intersects(b.bounds)) continue;
                    // Any overlap with a trigger is reported here. Unity sends trigger messages
                    // only when one of the pair has a Rigidbody or CharacterController.
                    if (a.isTrigger || b.isTrigger) now.Add((a, b));
                    else if (moving(a) || moving(b)) hitting.Add((a, b));
                }
            foreach (var p in now)
                if (p.Item1.live && p.Item2.live)
                {
                    string m = touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter";
                    tell(p.Item1, m, p.Item2);
                    tell(p.Item2, m, p.Item1);
                }
            foreach (var p in touching)
                if (!now.Contains(p) && p.Item1 && p.Item2) { tell(p.Item1, "OnTriggerExit", p.Item2); tell(p.Item2, "OnTriggerExit", p.Item1); }
            touching = now;
            // Only OnCollisionEnter is sent, once per pair while it keeps overlapping. Unity also
            // sends OnCollisionStay and OnCollisionExit, which never arrive here.
            foreach (var p in hitting)
                if (!colliding.Contains(p) && p.Item1.live && p.Item2.live)
                {
                    tell(p.Item1, "OnCollisionEnter", new Collision { collider = p.Item2 });
                    tell(p.Item2, "OnCollisionEnter", new Collision { collider = p.Item1 });
                }
            foreach (var p in hitting) stopFalling(p.Item1, p.Item2);
            colliding = hitting;
        }
        static bool moving(Collider c) { Rigidbody rb = c.attachedRigidbody; return rb != null && !rb.isKinematic; }
        static void stopFalling(Collider a, Collider b)
        {
            foreach (var (m, o) in new[] { (a, b), (b, a) })
            {
                Rigidbody rb = m.attachedRigidbody;
                if (rb == null || rb.isKinematic || moving(o) || rb.velocity.y >= 0 || !m) continue;
                float push = o.bounds.max.y - m.bounds.min.y;
                if (push > 0 && push < m.bounds.size.y) { rb.transform.position += Vector3.up * push; rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z); }
            }
        }
        static void tell(Collider c, string message, object arg)
        {
            var targets = c.GetComponents<MonoBehaviour>().ToList();
            Rigidbody rb = c.attachedRigidbody;
            if (rb != null && rb.gameObject != c.gameObject) targets.AddRange(rb.GetComponents<MonoBehaviour>());
            foreach (MonoBehaviour mb in targets)
                if (mb.alive && mb.enabled) Engine.send(mb, message, arg);
        }

        // ---------------------------------------------------------------- queries
        static bool rayBox(Vector3 o, Vector3 d, Bounds b, out float t)
        {
            float tmin = 0, tmax = float.MaxValue;
            t = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < b.min[i] || o[i] > b.max[i]) return false; continue; }
                float t1 = (b.min[i] - o[i]) / d[i], t2 = (b.max[i] - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            t = tmin;
            return true;
        }
        /// <summary>Hits along the ray against the boxes grown by grow (the cast shape's half size), nearest first.
        /// As in Unity, triggers are hit, and a single cast misses what it starts inside; SphereCastAll returns those at distance 0.</summary>
        static List<RaycastHit> cast(Vector3 origin, Vector3 dir, float max, int mask, Vector3 grow, bool startInside = false)
        {
            dir = dir.normalized;
            var hits = new List<RaycastHit>();
            foreach (Collider c in all())
            {
                if ((mask & 1 << c.gameObject.layer) == 0) continue;
                Bounds b = new Bounds(c.bounds.center, c.bounds.size + grow * 2);
                if (b.Contains(origin) && !startInside) continue;
                if (rayBox(origin, dir, b, out float t) && t <= max)
                    hits.Add(new RaycastHit { collider = c, distance = t, point = origin + dir * t });
            }
            return hits.OrderBy(h => h.distance).ToList();
        }
        static bool first(List<RaycastHit> hits, out RaycastHit hit)
        {
            hit = hits.FirstOrDefault();
            return hits.Count > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 dir, float max, int mask) => cast(origin, dir, max, mask, Vector3.zero).Count > 0;
        /// <summary>
        /// With no mask given, -1 includes layer 2 here, and so does the BoxCast overload without a
        /// mask. Unity's overloads without a mask use DefaultRaycastLayers, which leaves out the
        /// Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit, float max) => Raycast(origin, dir, out hit, max, -1);
        public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit, float max, int mask) => first(cast(origin, dir, max, mask, Vector3.zero), out hit);
        /// <summary>
        /// Orientation is ignored and the box is cast axis-aligned. Unity turns the cast box by
        /// orientation.
        /// </summary>
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 dir, out RaycastHit hit, Quaternion orientation, float max, int mask) =>
            first(cast(center, dir, max, mask, halfExtents), out hit);
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 dir, Quaternion orientation, float max) => BoxCast(center, halfExtents, dir, out _, orientation, max, -1);
        /// <summary>
        /// The sphere is cast as a cube with half size radius, so near a box's corners it hits
        /// where Unity's sphere would pass by.
        /// </summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 dir, float max, int mask) => cast(origin, dir, max, mask, Vector3.one * radius, true).ToArray();
        public static Collider[] OverlapSphere(Vector3 p, float radius, int mask) =>
            all().Where(c => (mask & 1 << c.gameObject.layer) != 0 && distance(c.bounds, p) <= radius).ToArray();
        static float distance(Bounds b, Vector3 p)
        {
            Vector3 q = new Vector3(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y), Mathf.Clamp(p.z, b.min.z, b.max.z));
            return Vector3.Distance(p, q);
        }
    }
}
