// Stands in for Unity's 3D physics (UnityEngine.Physics, Collider, BoxCollider, Rigidbody, Collision, RaycastHit, Ray, LayerMask): axis-aligned boxes, no contact response.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // The Rigidbody on this object or the nearest parent that has one.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        // World-space axis-aligned box: min and max corners.
        internal virtual void GetBox(out Vector3 min, out Vector3 max)
        {
            Vector3 p = transform.position;
            min = p;
            max = p;
        }

        internal bool Takes(int layerMask, QueryTriggerInteraction q)
        {
            if (!enabled || !gameObject.activeInHierarchy) return false;
            if (isTrigger && q == QueryTriggerInteraction.Ignore) return false;
            int layer = gameObject.layer;
            return layer >= 0 && layer < 32 && ((layerMask >> layer) & 1) != 0;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 s = transform.lossyScale;
            // Rotation is ignored here: the box stays aligned to the world axes, with half-extents
            // taken from size times lossyScale, whereas a rotated Unity BoxCollider turns with its
            // object.
            Vector3 h = new Vector3(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f, Math.Abs(size.z * s.z) / 2f);
            min = c - h;
            max = c + h;
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        Vector3 _velocity;
        Vector3 _angularVelocity;
        Vector3 _force;        // accumulated ForceMode.Force, applied at the next step
        Vector3 _acceleration; // accumulated ForceMode.Acceleration
        bool _sleeping;

        public Vector3 velocity
        {
            get { return _velocity; }
            set { _velocity = value; _sleeping = false; }
        }

        // Radians per second, world axes.
        public Vector3 angularVelocity
        {
            get { return _angularVelocity; }
            set { _angularVelocity = value; _sleeping = false; }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            _sleeping = false;
            float m = mass > 0f ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Force: _force = _force + force; break;
                case ForceMode.Acceleration: _acceleration = _acceleration + force; break;
                case ForceMode.Impulse: _velocity = _velocity + force * (1f / m); break;
                case ForceMode.VelocityChange: _velocity = _velocity + force; break;
            }
        }

        // Pushes away from the explosion centre, shifted down by upwardsModifier for the direction;
        // the strength falls linearly from explosionForce at the centre to 0 at explosionRadius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 p = transform.position;
            float dist = (p - explosionPosition).magnitude;
            float scale = 1f;
            if (explosionRadius > 0f)
            {
                if (dist > explosionRadius) return;
                scale = 1f - dist / explosionRadius;
            }
            Vector3 from = explosionPosition - new Vector3(0f, upwardsModifier, 0f);
            Vector3 dir = p - from;
            if (dir.magnitude < 1e-6f) return;
            AddForce(dir.normalized * (explosionForce * scale), mode);
        }

        public void Sleep()
        {
            _sleeping = true;
            _velocity = new Vector3(0f, 0f, 0f);
            _angularVelocity = new Vector3(0f, 0f, 0f);
            _force = _velocity;
            _acceleration = _velocity;
        }

        public void WakeUp()
        {
            _sleeping = false;
        }

        internal void Step(float dt, Vector3 gravity)
        {
            // Bodies sleep only when Sleep() is called; nothing in Step ever sets the flag, unlike
            // Unity, which puts a resting body to sleep by itself.
            if (isKinematic || _sleeping)
            {
                _force = new Vector3(0f, 0f, 0f);
                _acceleration = _force;
                return;
            }
            float m = mass > 0f ? mass : 1f;
            Vector3 a = _force * (1f / m) + _acceleration;
            if (useGravity) a = a + gravity;
            _force = new Vector3(0f, 0f, 0f);
            _acceleration = _force;

            Vector3 v = (_velocity + a * dt) * (1f / (1f + Math.Max(0f, drag) * dt));
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
            _velocity = v;
            if (v.x != 0f || v.y != 0f || v.z != 0f)
                transform.position = transform.position + v * dt;

            Vector3 w = _angularVelocity * (1f / (1f + Math.Max(0f, angularDrag) * dt));
            if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
            _angularVelocity = w;
            float rate = w.magnitude;
            if (rate > 1e-7f)
            {
                float half = rate * dt / 2f;
                float s = (float)Math.Sin(half) / rate;
                Quaternion turn = new Quaternion(w.x * s, w.y * s, w.z * s, (float)Math.Cos(half));
                transform.rotation = turn * transform.rotation;
            }
        }
    }

    public class Collision
    {
        readonly Collider _other;
        readonly Vector3 _relativeVelocity;

        internal Collision(Collider other, Vector3 relativeVelocity)
        {
            _other = other;
            _relativeVelocity = relativeVelocity;
        }

        public Collider collider { get { return _other; } }
        public GameObject gameObject { get { return _other != null ? _other.gameObject : null; } }
        public Transform transform { get { return _other != null ? _other.transform : null; } }
        public Rigidbody rigidbody { get { return _other != null ? _other.attachedRigidbody : null; } }
        // The other body's velocity relative to the receiving one.
        public Vector3 relativeVelocity { get { return _relativeVelocity; } }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;

        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        static readonly Dictionary<string, int> _userLayers = new Dictionary<string, int>();

        // Built-in layers by Unity's numbers; any other name takes the next free user layer from 8.
        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case null: case "": return -1;
                case "Default": return 0;
                case "TransparentFX": return 1;
                case "Ignore Raycast": return 2;
                case "Water": return 4;
                case "UI": return 5;
            }
            // Unity returns -1 for a name that is not set up in the project's layer settings, but
            // this stub gives each new name a layer of its own until layers 8 to 31 run out.
            int layer;
            if (_userLayers.TryGetValue(layerName, out layer)) return layer;
            layer = 8 + _userLayers.Count;
            if (layer > 31) return -1;
            _userLayers[layerName] = layer;
            return layer;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }

        internal static void ResetState()
        {
            _userLayers.Clear();
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        /// <summary>
        /// Gravity is fixed and there is no public Physics.gravity to change it, unlike Unity,
        /// where that property can be set.
        /// </summary>
        static readonly Vector3 Gravity = new Vector3(0f, -9.81f, 0f);

        // Collider pairs overlapping after the last step; the value says whether it was a trigger pair.
        static Dictionary<Pair, bool> _touching = new Dictionary<Pair, bool>();

        struct Pair : IEquatable<Pair>
        {
            public readonly Collider A, B;
            public Pair(Collider a, Collider b) { A = a; B = b; }
            public bool Equals(Pair o)
            {
                return (ReferenceEquals(A, o.A) && ReferenceEquals(B, o.B)) || (ReferenceEquals(A, o.B) && ReferenceEquals(B, o.A));
            }
            public override bool Equals(object obj) { return obj is Pair && Equals((Pair)obj); }
            public override int GetHashCode() { return RuntimeHelpers.GetHashCode(A) ^ RuntimeHelpers.GetHashCode(B); }
        }

        internal static void ResetState()
        {
            _touching = new Dictionary<Pair, bool>();
        }

        // One fixed step: move the bodies, then report the pairs that began or stopped overlapping.
        public static void Step(float dt)
        {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
                if (rb != null && rb.gameObject.activeInHierarchy)
                    rb.Step(dt, Gravity);

            List<Collider> live = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c != null && c.enabled && c.gameObject.activeInHierarchy)
                    live.Add(c);

            int n = live.Count;
            Vector3[] min = new Vector3[n], max = new Vector3[n];
            Rigidbody[] body = new Rigidbody[n];
            for (int i = 0; i < n; i++)
            {
                live[i].GetBox(out min[i], out max[i]);
                body[i] = live[i].attachedRigidbody;
            }

            Dictionary<Pair, bool> now = new Dictionary<Pair, bool>();
            List<Action> messages = new List<Action>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    // This check requires only that one collider has a Rigidbody, so a kinematic
                    // body gets OnCollisionEnter against a static collider or another kinematic
                    // body; Unity sends collision messages only when a non-kinematic body is
                    // involved.
                    if (body[i] == null && body[j] == null) continue;
                    if (ReferenceEquals(body[i], body[j])) continue;
                    if (ReferenceEquals(live[i].gameObject, live[j].gameObject)) continue;
                    if (!Overlap(min[i], max[i], min[j], max[j])) continue;
                    Pair p = new Pair(live[i], live[j]);
                    bool trigger = live[i].isTrigger || live[j].isTrigger;
                    now[p] = trigger;
                    bool was;
                    if (_touching.TryGetValue(p, out was))
                    {
                        if (was == trigger) continue;
                        if (was) Exit(messages, live[i], live[j]);
                    }
                    Enter(messages, live[i], body[i], live[j], body[j], trigger);
                }
            }

            // Only OnTriggerExit is sent when a pair separates: a solid pair ends with no
            // OnCollisionExit, and no Stay messages are sent while a pair keeps overlapping,
            // whereas Unity sends both.
            foreach (KeyValuePair<Pair, bool> old in _touching)
            {
                if (now.ContainsKey(old.Key)) continue;
                // A destroyed collider ends its pairs silently; a disabled or inactive one ends a trigger pair with OnTriggerExit.
                if (old.Key.A == null || old.Key.B == null) continue;
                if (old.Value) Exit(messages, old.Key.A, old.Key.B);
            }
            _touching = now;

            foreach (Action send in messages) send();
        }

        static void Enter(List<Action> messages, Collider a, Rigidbody ra, Collider b, Rigidbody rb, bool trigger)
        {
            if (trigger)
            {
                messages.Add(() => Host.Send(a.gameObject, "OnTriggerEnter", b));
                messages.Add(() => Host.Send(b.gameObject, "OnTriggerEnter", a));
                return;
            }
            Vector3 va = ra != null ? ra.velocity : new Vector3(0f, 0f, 0f);
            Vector3 vb = rb != null ? rb.velocity : new Vector3(0f, 0f, 0f);
            Collision toA = new Collision(b, vb - va);
            Collision toB = new Collision(a, va - vb);
            messages.Add(() => Host.Send(a.gameObject, "OnCollisionEnter", toA));
            messages.Add(() => Host.Send(b.gameObject, "OnCollisionEnter", toB));
        }

        static void Exit(List<Action> messages, Collider a, Collider b)
        {
            messages.Add(() => Host.Send(a.gameObject, "OnTriggerExit", b));
            messages.Add(() => Host.Send(b.gameObject, "OnTriggerExit", a));
        }

        static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
        {
            return amin.x <= bmax.x && bmin.x <= amax.x
                && amin.y <= bmax.y && bmin.y <= amax.y
                && amin.z <= bmax.z && bmin.z <= amax.z;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(origin, 0f, direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(ray.origin, 0f, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(origin, Math.Max(0f, radius), direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        // Colliders whose box has a point within radius of position.
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<Collider> found = new List<Collider>();
            if (radius < 0f) return found.ToArray();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c == null || !c.Takes(layerMask, queryTriggerInteraction)) continue;
                Vector3 min, max;
                c.GetBox(out min, out max);
                if ((Closest(min, max, position) - position).magnitude <= radius) found.Add(c);
            }
            return found.ToArray();
        }

        static Vector3 Closest(Vector3 min, Vector3 max, Vector3 p)
        {
            return new Vector3(Math.Min(Math.Max(p.x, min.x), max.x), Math.Min(Math.Max(p.y, min.y), max.y), Math.Min(Math.Max(p.z, min.z), max.z));
        }

        // A ray (radius 0) or a sphere swept along it, against each box grown by the radius (slab method).
        // As in Unity, a cast starting inside a box does not hit that box. The nearest hit wins.
        static bool Cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction q)
        {
            hitInfo = new RaycastHit();
            if (direction.magnitude < 1e-6f || maxDistance < 0f || float.IsNaN(maxDistance)) return false;
            Vector3 d = direction.normalized;
            Vector3 grow = new Vector3(radius, radius, radius);
            bool any = false;
            float best = 0f;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c == null || !c.Takes(layerMask, q)) continue;
                Vector3 min, max;
                c.GetBox(out min, out max);
                float t;
                Vector3 normal;
                // The swept sphere is tested against the box grown by the radius on every axis, so
                // near edges and corners it reports a hit sooner than Unity's rounded sweep would.
                if (!Slab(origin, d, min - grow, max + grow, out t, out normal)) continue;
                if (t > maxDistance || (any && t >= best)) continue;
                any = true;
                best = t;
                Vector3 centre = origin + d * t;
                Vector3 point = radius > 0f ? Closest(min, max, centre) : centre;
                Vector3 away = centre - point;
                hitInfo.point = point;
                hitInfo.normal = away.magnitude > 1e-6f ? away.normalized : normal;
                hitInfo.distance = t;
                hitInfo.collider = c;
            }
            return any;
        }

        static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t, out Vector3 normal)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int k = 0; k < 3; k++)
            {
                float ok = k == 0 ? o.x : k == 1 ? o.y : o.z;
                float dk = k == 0 ? d.x : k == 1 ? d.y : d.z;
                float lo = k == 0 ? min.x : k == 1 ? min.y : min.z;
                float hi = k == 0 ? max.x : k == 1 ? max.y : max.z;
                if (Math.Abs(dk) < 1e-9f)
                {
                    if (ok < lo || ok > hi) { t = 0f; normal = d; return false; }
                    continue;
                }
                float t1 = (lo - ok) / dk, t2 = (hi - ok) / dk;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > near) { near = t1; axis = k; sign = dk > 0f ? -1f : 1f; }
                if (t2 < far) far = t2;
            }
            t = 0f;
            normal = d * -1f;
            if (near > far || far < 0f) return false;
            if (near <= 0f || axis < 0) return false;
            t = near;
            normal = new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
            return true;
        }
    }
}
