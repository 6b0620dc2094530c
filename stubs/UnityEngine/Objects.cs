// Stand-in of the Unity engine API (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and the script attributes. The life cycle itself is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int _nextId;

        internal int instanceId = ++_nextId;
        internal bool destroyed;
        internal bool dying;
        string _name;

        public virtual string name
        {
            get { return _name ?? ""; }
            set { _name = value; }
        }

        /// <summary>True when the reference is null or the object was destroyed.</summary>
        internal static bool IsDead(Object o) { return (object)o == null || o.destroyed; }

        internal virtual Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.instanceId = ++_nextId;
            copy.destroyed = false;
            copy.dying = false;
            return copy;
        }

        public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Instantiate(original, position, rotation);
        }

        public static Object[] FindObjectsOfType(Type type) { return (Object[])Engine.FindObjectsOfType(type); }

        public static T[] FindObjectsOfType<T>() where T : Object { return (T[])Engine.FindObjectsOfType(typeof(T)); }

        public static void Destroy(Object obj) { Engine.DestroyLater(obj); }

        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component) go = ((Component)target).gameObject;
            if (IsDead(go)) return;
            Transform t = go.transform;
            while ((object)t.parent != null) t = t.parent;
            t.gameObject.persistent = true;
        }

        /// <summary>A destroyed object equals null; two live references compare by identity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null, bNull = (object)b == null;
            if (aNull || bNull) return aNull ? bNull || b.destroyed : a.destroyed;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsDead(o); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            return ((object)o != null || other == null) && this == o;
        }

        public override int GetHashCode() { return instanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        internal bool persistent;
        internal bool initializing;
        Transform _transform;
        bool _activeSelf = true;
        string _tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool initializing)
        {
            this.name = name;
            this.initializing = initializing;
            _transform = new Transform();
            _transform._gameObject = this;
            components.Add(_transform);
            Engine.RegisterObject(this);
        }

        public Transform transform { get { return _transform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        /// <summary>
        /// Any int is stored here, while Unity accepts only layers 0 to 31 and reports an error for
        /// any other value.
        /// </summary>
        public int layer { get; set; }

        public string tag
        {
            get { return _tag; }
            // Any string is stored here, and null becomes Untagged; Unity throws when the tag is
            // not defined in the project's tag settings.
            set { _tag = value ?? "Untagged"; }
        }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = _transform; (object)t != null; t = t.parent)
                    if (!t.gameObject._activeSelf) return false;
                return true;
            }
        }

        internal void SetActiveSelfQuiet(bool value) { _activeSelf = value; }

        public void SetActive(bool value)
        {
            if (destroyed || _activeSelf == value) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (activeInHierarchy != was) Engine.RefreshHierarchy(this);
        }

        /// <summary>Sets this object and all its children active or inactive (old engine call).</summary>
        public void SetActiveRecursively(bool state)
        {
            if (destroyed) return;
            foreach (GameObject g in Engine.Hierarchy(this)) g._activeSelf = state;
            Engine.RefreshHierarchy(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (!c.destroyed && c is T) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>Components of type T on this object and its children, active objects only.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            CollectInChildren(this, found);
            return found.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, List<T> found)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (!c.destroyed && c is T) found.Add((T)(object)c);
            foreach (Transform child in go._transform.children.ToArray())
                CollectInChildren(child.gameObject, found);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return _transform;
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (c is MonoBehaviour) Engine.Refresh((MonoBehaviour)c);
            return c;
        }

        internal void Attach(Component c)
        {
            c._gameObject = this;
            components.Add(c);
            c.OnAttached();
            if (c is MonoBehaviour) Engine.RegisterBehaviour((MonoBehaviour)c);
        }

        /// <summary>The first active scene object with that name.</summary>
        public static GameObject Find(string name)
        {
            // The argument is compared with each whole name, so a slash-separated path finds only
            // an object with that exact name; Unity reads slashes in the argument as a path down
            // the hierarchy.
            foreach (GameObject go in Engine.LiveObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }

        public Transform transform { get { return (object)_gameObject == null ? null : _gameObject.transform; } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public string tag
        {
            get { return _gameObject.tag; }
            set { _gameObject.tag = value; }
        }

        public override string name
        {
            get { return (object)_gameObject == null ? "" : _gameObject.name; }
            set { if ((object)_gameObject != null) _gameObject.name = value; }
        }

        public T GetComponent<T>() { return (object)_gameObject == null ? default(T) : _gameObject.GetComponent<T>(); }

        public Component GetComponent(Type type) { return (object)_gameObject == null ? null : _gameObject.GetComponent(type); }

        /// <summary>Called once the component sits on its GameObject.</summary>
        internal virtual void OnAttached() { }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour && !destroyed) Engine.Refresh((MonoBehaviour)this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool live;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = Engine.CallForEnumerator(this, methodName);
            return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }

        public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }

        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
    }

    public sealed class Transform : Component
    {
        Vector3 _localPosition;
        Quaternion _localRotation = Quaternion.identity;
        Vector3 _localScale = Vector3.one;
        [NonSerialized] Transform _parent;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

        public Vector3 position
        {
            get { return (object)_parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = (object)_parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return (object)_parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = (object)_parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        /// <summary>
        /// This is internal here, though public in Unity; the value multiplies local scales up the
        /// parent chain component by component, leaving rotation out.
        /// </summary>
        internal Vector3 lossyScale
        {
            get { return (object)_parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        internal Vector3 right { get { return rotation * Vector3.right; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        void SetParent(Transform p)
        {
            if ((object)p == (object)_parent) return;
            for (Transform t = p; (object)t != null; t = t._parent)
                if ((object)t == this) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            if ((object)_parent != null) _parent.children.Remove(this);
            _parent = p;
            if ((object)p != null) p.children.Add(this);
            Vector3 ps = (object)p == null ? Vector3.one : p.lossyScale;
            _localScale = new Vector3(SafeDiv(ws.x, ps.x), SafeDiv(ws.y, ps.y), SafeDiv(ws.z, ps.z));
            rotation = wr;
            position = wp;
            if ((object)p != null && p.gameObject.isPrefab) Engine.MarkPrefab(gameObject);
            if (gameObject.activeInHierarchy != wasActive) Engine.RefreshHierarchy(gameObject);
        }

        internal void DetachQuiet()
        {
            if ((object)_parent != null) _parent.children.Remove(this);
            _parent = null;
        }

        internal void AttachQuiet(Transform p)
        {
            _parent = p;
            p.children.Add(this);
        }

        static float SafeDiv(float a, float b) { return Math.Abs(b) < 1e-12f ? 0f : a / b; }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = _localPosition + _localRotation * Vector3.Scale(_localScale, p);
            return (object)_parent == null ? local : _parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = (object)_parent == null ? p : _parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(_localRotation) * (inParent - _localPosition);
            return new Vector3(SafeDiv(v.x, _localScale.x), SafeDiv(v.y, _localScale.y), SafeDiv(v.z, _localScale.z));
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }

        /// <summary>Rotates about the object's own axes by Euler degrees.</summary>
        public void Rotate(Vector3 eulerAngles) { _localRotation = _localRotation * Quaternion.Euler(eulerAngles); }

        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude < 1e-12f) return;
            rotation = Quaternion.LookRotation(d, worldUp);
        }

        internal void CopyLocal(Transform src)
        {
            _localPosition = src._localPosition;
            _localRotation = src._localRotation;
            _localScale = src._localScale;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
