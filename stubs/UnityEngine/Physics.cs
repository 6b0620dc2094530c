// Stand-in of the Unity engine API (UnityEngine): plain physics. Rigidbodies integrate each fixed
// step; colliders are world axis-aligned boxes (rotation ignored); overlaps send OnTriggerEnter or
// OnCollisionEnter once per contact and push dynamic bodies apart; Raycast tests the same boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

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

    public sealed class Rigidbody : Component
    {
        float _mass = 1f;
        [NonSerialized] Vector3 _acceleration, _velocityChange, _angularAcceleration, _angularVelocityChange;

        const float AngularDrag = 0.05f, MaxAngularVelocity = 7f;

        public float mass { get { return _mass; } set { _mass = Math.Max(1e-7f, value); } }
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public Vector3 centerOfMass { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        internal override void OnAttached() { Physics.Register(this); }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration) _acceleration += mode == ForceMode.Force ? force / _mass : force;
            else _velocityChange += mode == ForceMode.Impulse ? force / _mass : force;
        }

        /// <summary>The force, plus the torque it makes about the centre of mass.</summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            AddForce(force, mode);
            Vector3 com = transform.position + transform.rotation * centerOfMass;
            AddTorque(Vector3.Cross(position - com, force), mode);
        }

        /// <summary>Torque with a plain inertia equal to the mass.</summary>
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration) _angularAcceleration += mode == ForceMode.Force ? torque / _mass : torque;
            else _angularVelocityChange += mode == ForceMode.Impulse ? torque / _mass : torque;
        }

        /// <summary>
        /// The body is empty because bodies in this stub never sleep; Unity's WakeUp forces a
        /// sleeping body awake.
        /// </summary>
        public void WakeUp() { }

        internal bool Frozen(int axis) { return ((int)constraints & (2 << axis)) != 0; }

        bool FrozenRotation(int axis) { return ((int)constraints & (16 << axis)) != 0; }

        internal void Integrate(float dt)
        {
            if (!isKinematic)
            {
                Vector3 v = velocity + (_acceleration + (useGravity ? Physics.gravity : Vector3.zero)) * dt + _velocityChange;
                Vector3 w = (angularVelocity + _angularAcceleration * dt + _angularVelocityChange) * (1f / (1f + AngularDrag * dt));
                if (w.magnitude > MaxAngularVelocity) w = w.normalized * MaxAngularVelocity;
                for (int i = 0; i < 3; i++)
                {
                    if (Frozen(i)) v[i] = 0f;
                    if (FrozenRotation(i)) w[i] = 0f;
                }
                velocity = v;
                angularVelocity = w;
                Transform t = transform;
                t.position = t.position + v * dt;
                if (w.magnitude > 1e-6f) t.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * t.rotation;
            }
            _acceleration = _velocityChange = _angularAcceleration = _angularVelocityChange = Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>The Rigidbody on this object or its nearest parent that has one.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; (object)t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if ((object)rb != null) return rb;
                }
                return null;
            }
        }

        internal override void OnAttached() { Physics.Register(this); }

        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }

        /// <summary>The world box: position plus the scaled centre, size times lossy scale.</summary>
        internal void GetBox(out Vector3 min, out Vector3 max)
        {
            Transform t = transform;
            Vector3 scale = t.lossyScale;
            Vector3 c = t.position + Vector3.Scale(LocalCenter, scale);
            Vector3 s = Vector3.Scale(LocalSize, scale);
            Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
            min = c - half;
            max = c + half;
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class Collision
    {
        internal Collision(Collider other)
        {
            collider = other;
            rigidbody = other.attachedRigidbody;
            transform = other.transform;
        }

        public Collider collider { get; private set; }
        public Rigidbody rigidbody { get; private set; }
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        Collider _collider;
        Vector3 _point;
        Vector3 _normal;
        float _distance;

        internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
        {
            _collider = collider;
            _point = point;
            _normal = normal;
            _distance = distance;
        }

        public Vector3 point { get { return _point; } set { _point = value; } }
        public Vector3 normal { get { return _normal; } set { _normal = value; } }
        public float distance { get { return _distance; } set { _distance = value; } }
        public Collider collider { get { return _collider; } }

        /// <summary>The hit Rigidbody's transform, else the collider's.</summary>
        public Transform transform
        {
            get
            {
                if ((object)_collider == null) return null;
                Rigidbody rb = _collider.attachedRigidbody;
                return (object)rb != null ? rb.transform : _collider.transform;
            }
        }
    }

    public struct LayerMask
    {
        /// <summary>
        /// The layer names come from this fixed table, so any other name gives -1; Unity reads the
        /// names from the project's layer settings.
        /// </summary>
        static readonly Dictionary<string, int> _layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "Car", 8 }, { "Touchable", 13 }
        };

        /// <summary>The layer number of a name; -1 for an unknown name.</summary>
        public static int NameToLayer(string layerName)
        {
            int layer;
            return layerName != null && _layers.TryGetValue(layerName, out layer) ? layer : -1;
        }
    }

    public static class Physics
    {
        internal const int DefaultRaycastLayers = ~(1 << 2);
        /// <summary>
        /// Gravity is fixed and internal here, whereas Unity's Physics.gravity is a public setting
        /// that scripts may change.
        /// </summary>
        internal static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        static readonly List<Rigidbody> _bodies = new List<Rigidbody>();
        static readonly List<Collider> _colliders = new List<Collider>();
        static HashSet<long> _contacts = new HashSet<long>();

        internal static void Register(Rigidbody rb) { _bodies.Add(rb); }
        internal static void Register(Collider c) { _colliders.Add(c); }

        internal static void Clear()
        {
            _bodies.Clear();
            _colliders.Clear();
            _contacts.Clear();
        }

        static bool InScene(Component c)
        {
            if (c.destroyed) return false;
            GameObject go = c.gameObject;
            return !go.destroyed && !go.isPrefab && go.activeInHierarchy;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        /// <summary>The nearest enabled collider box hit within maxDistance on the mask's layers.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            float best = maxDistance;
            foreach (Collider c in _colliders)
            {
                if (!c.enabled || !InScene(c) || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 min, max, normal;
                float t;
                c.GetBox(out min, out max);
                if (HitBox(ray.origin, ray.direction, min, max, out t, out normal) && t <= best)
                {
                    best = t;
                    hitInfo = new RaycastHit(c, ray.GetPoint(t), normal, t);
                    found = true;
                }
            }
            return found;
        }

        /// <summary>Slab test; a ray starting inside the box does not hit it.</summary>
        static bool HitBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float hit, out Vector3 normal)
        {
            float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
            int axis = 0;
            float sign = 0f;
            hit = 0f;
            normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tNear) { tNear = t1; axis = i; sign = d[i] > 0f ? -1f : 1f; }
                if (t2 < tFar) tFar = t2;
                if (tNear > tFar) return false;
            }
            if (tNear < 0f || float.IsInfinity(tNear)) return false;
            hit = tNear;
            normal[axis] = sign;
            return true;
        }

        /// <summary>One fixed step: integrate bodies, then find contacts, push apart and send the enter messages.</summary>
        internal static void Step(float dt)
        {
            _bodies.RemoveAll(b => b.destroyed);
            _colliders.RemoveAll(c => c.destroyed);
            foreach (Rigidbody rb in _bodies.ToArray())
                if (InScene(rb)) rb.Integrate(dt);

            List<Collider> cs = new List<Collider>();
            foreach (Collider c in _colliders)
                if (c.enabled && InScene(c)) cs.Add(c);
            int n = cs.Count;
            Vector3[] mins = new Vector3[n], maxs = new Vector3[n];
            Rigidbody[] rbs = new Rigidbody[n];
            for (int i = 0; i < n; i++)
            {
                cs[i].GetBox(out mins[i], out maxs[i]);
                rbs[i] = cs[i].attachedRigidbody;
            }

            HashSet<long> now = new HashSet<long>();
            List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    Rigidbody ra = rbs[i], rb = rbs[j];
                    if ((object)ra == null && (object)rb == null) continue;
                    if ((object)ra == (object)rb) continue;
                    if (!Overlap(mins[i], maxs[i], mins[j], maxs[j])) continue;
                    bool trigger = cs[i].isTrigger || cs[j].isTrigger;
                    if (!trigger)
                    {
                        bool dynA = (object)ra != null && !ra.isKinematic, dynB = (object)rb != null && !rb.isKinematic;
                        if (!dynA && !dynB) continue;
                        PushApart(i, j, dynA ? ra : null, dynB ? rb : null, mins, maxs);
                    }
                    long key = Key(cs[i], cs[j]);
                    now.Add(key);
                    if (!_contacts.Contains(key)) entered.Add(new KeyValuePair<Collider, Collider>(cs[i], cs[j]));
                }
            _contacts = now;

            // Only the enter messages are sent; Unity also sends the Stay and Exit messages for
            // contacts that go on or end, which this stub never sends.
            foreach (KeyValuePair<Collider, Collider> pair in entered)
            {
                Collider a = pair.Key, b = pair.Value;
                if (a.isTrigger || b.isTrigger)
                {
                    SendContact(a, "OnTriggerEnter", b);
                    SendContact(b, "OnTriggerEnter", a);
                }
                else
                {
                    SendContact(a, "OnCollisionEnter", new Collision(b));
                    SendContact(b, "OnCollisionEnter", new Collision(a));
                }
            }
        }

        static long Key(Collider a, Collider b)
        {
            int lo = Math.Min(a.instanceId, b.instanceId), hi = Math.Max(a.instanceId, b.instanceId);
            return ((long)lo << 32) | (uint)hi;
        }

        static bool Overlap(Vector3 minA, Vector3 maxA, Vector3 minB, Vector3 maxB)
        {
            return minA.x < maxB.x && maxA.x > minB.x && minA.y < maxB.y && maxA.y > minB.y && minA.z < maxB.z && maxA.z > minB.z;
        }

        /// <summary>To the collider's object, and to its Rigidbody's object when that is another one.</summary>
        static void SendContact(Collider self, string message, object arg)
        {
            if (!InScene(self)) return;
            GameObject go = self.gameObject;
            Engine.SendToObject(go, message, arg);
            Rigidbody rb = self.attachedRigidbody;
            if ((object)rb != null && (object)rb.gameObject != go && !rb.destroyed) Engine.SendToObject(rb.gameObject, message, arg);
        }

        /// <summary>Pushes the dynamic side(s) out along the axis of least penetration and stops their motion into the other.</summary>
        static void PushApart(int i, int j, Rigidbody ra, Rigidbody rb, Vector3[] mins, Vector3[] maxs)
        {
            int axis = -1;
            float depth = float.MaxValue;
            for (int k = 0; k < 3; k++)
            {
                float o = Math.Min(maxs[i][k], maxs[j][k]) - Math.Max(mins[i][k], mins[j][k]);
                if (o < depth) { depth = o; axis = k; }
            }
            float dir = (mins[i][axis] + maxs[i][axis]) >= (mins[j][axis] + maxs[j][axis]) ? 1f : -1f;
            bool moveA = (object)ra != null && !ra.Frozen(axis), moveB = (object)rb != null && !rb.Frozen(axis);
            if (!moveA && !moveB) return;
            float shareA = moveA ? (moveB ? 0.5f : 1f) : 0f;
            if (moveA) Push(ra, axis, dir * depth * shareA, mins, maxs, i);
            if (moveB) Push(rb, axis, -dir * depth * (1f - shareA), mins, maxs, j);
        }

        static void Push(Rigidbody body, int axis, float amount, Vector3[] mins, Vector3[] maxs, int index)
        {
            Vector3 shift = Vector3.zero;
            shift[axis] = amount;
            body.transform.position = body.transform.position + shift;
            mins[index] += shift;
            maxs[index] += shift;
            // Only the velocity component moving into the other box is zeroed; unlike Unity's
            // solver there is no bounce, friction or exchange of momentum.
            Vector3 v = body.velocity;
            if (v[axis] * amount < 0f)
            {
                v[axis] = 0f;
                body.velocity = v;
            }
        }
    }
}
