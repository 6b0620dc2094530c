// Stand-in of the Unity engine API (UnityEngine): the engine's inner loop. Engine is not part of
// the engine's surface: it is the driver that the project's console start and its tests use.
//
// Driver API (static class UnityEngine.Engine):
//   const float FrameStep                         real seconds per frame (0.02)
//   void RegisterScene(string name, Action build) a scene builder; its index is its registration order
//   void ClearScenes()                            forgets the registered scenes
//   void LoadScene(string name)                   loads a registered scene now (as LoadLevel does at frame end)
//   void StartScene(string name)                  loads the first scene as at startup (no OnLevelWasLoaded)
//   void Build(Action build)                      runs build as a scene load would: Awake/OnEnable wait until it returns
//   void MakePrefab(GameObject go)                marks go and its children as an asset (no messages, not found)
//   void Frame()                                  runs one frame
//   void Run(float realSeconds)                   runs frames of FrameStep (stops early once Quit was asked)
//   void Seed(int seed)                           restarts Random's sequence
//   void Reset()                                  destroys everything (scene objects as an unload does), clears queues, time back to 0
//   IEnumerable<GameObject> Objects               live scene objects (not prefabs), active or not
//   bool QuitRequested                            set by Application.Quit
//   int FrameCount                                frames run since start or Reset
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 0.02f;

        public static bool QuitRequested { get; private set; }
        public static int FrameCount { get; private set; }

        public static IEnumerable<GameObject> Objects { get { return LiveObjects(); } }

        // Time, read by Time.
        internal static double time, levelTime, realtime;
        internal static float timeScale = 1f, fixedDeltaTime = 0.02f, smoothDeltaTime = FrameStep;
        internal static bool inFixedStep;
        static double _fixedAccumulator;

        // Scenes, read by Application.
        internal static int loadedLevel;
        internal static string loadedLevelName = "";
        static readonly List<KeyValuePair<string, Action>> _scenes = new List<KeyValuePair<string, Action>>();
        static string _pendingLoad;
        static readonly List<AsyncOperation> _asyncLoads = new List<AsyncOperation>();

        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly List<Object> _pendingDestroy = new List<Object>();
        static readonly List<MonoBehaviour> _deferred = new List<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> _deferredSet = new HashSet<MonoBehaviour>(ReferenceEqualityComparer.Instance);
        static int _building;
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static long _tick;
        static readonly List<InvokeCall> _invokes = new List<InvokeCall>();

        sealed class InvokeCall
        {
            internal MonoBehaviour target;
            internal string method;
            internal double due;
            internal bool cancelled;
        }

        // ---- driver ----

        public static void RegisterScene(string name, Action build)
        {
            int i = SceneIndex(name);
            if (i >= 0) _scenes[i] = new KeyValuePair<string, Action>(name, build);
            else _scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static void ClearScenes() { _scenes.Clear(); }

        public static void LoadScene(string name)
        {
            if (SceneIndex(name) < 0) LogUnknownLevel(name);
            else DoLoad(name, true);
        }

        /// <summary>Loads the first scene as the engine does at startup: it gets no OnLevelWasLoaded.</summary>
        public static void StartScene(string name)
        {
            if (SceneIndex(name) < 0) LogUnknownLevel(name);
            else DoLoad(name, false);
        }

        public static void Build(Action build)
        {
            _building++;
            try
            {
                build();
            }
            finally
            {
                _building--;
                if (_building == 0) FlushDeferred();
            }
        }

        public static void MakePrefab(GameObject go)
        {
            if (Object.IsDead(go)) return;
            MarkPrefab(go);
        }

        public static void Seed(int seed) { Random.seed = seed; }

        public static void Run(float realSeconds)
        {
            int frames = (int)Math.Round(realSeconds / FrameStep);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        public static void Frame()
        {
            FrameCount++;
            float dt = FrameStep * timeScale;
            // Real time advances by a fixed FrameStep per frame and never reads a clock, so
            // realtimeSinceStartup counts frames (50 frames give 1.0 seconds) rather than
            // measuring wall-clock time as it does in Unity.
            realtime += FrameStep;
            time += dt;
            levelTime += dt;
            smoothDeltaTime += (dt - smoothDeltaTime) * 0.2f;
            Input.BeginFrame();

            foreach (MonoBehaviour mb in _behaviours.ToArray()) EnsureStarted(mb);

            _fixedAccumulator += dt;
            int steps = 0;
            while (fixedDeltaTime > 0f && _fixedAccumulator + 1e-6 >= fixedDeltaTime && steps < 10)
            {
                _fixedAccumulator -= fixedDeltaTime;
                steps++;
                inFixedStep = true;
                Broadcast("FixedUpdate");
                Physics.Step(fixedDeltaTime);
                RunCoroutines(Coroutine.Wait.FixedUpdate);
                inFixedStep = false;
            }
            if (steps == 10) _fixedAccumulator = 0;

            Broadcast("Update");
            RunInvokes();
            RunCoroutines(Coroutine.Wait.NextFrame);
            Broadcast("LateUpdate");
            GUI.BeginPass();
            Broadcast("OnGUI");
            GUI.EndPass();
            RunCoroutines(Coroutine.Wait.EndOfFrame);
            ProcessDestroys();
            ProcessLoads();
            PlayerPrefs.FlushIfDirty();
            Input.EndFrame();
            _objects.RemoveAll(o => o.destroyed);
            _behaviours.RemoveAll(b => b.destroyed);
        }

        public static void Reset()
        {
            // The scene's objects go as a scene unload takes them (OnDisable, OnDestroy), so their
            // scripts leave the static events they joined; then everything else goes silently.
            foreach (GameObject go in _objects.ToArray())
                if (!go.destroyed && !go.isPrefab && (object)go.transform.parent == null) DestroyNow(go);
            foreach (GameObject go in _objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            _objects.Clear();
            _behaviours.Clear();
            _pendingDestroy.Clear();
            _deferred.Clear();
            _deferredSet.Clear();
            _building = 0;
            foreach (Coroutine co in _coroutines) co.done = true;
            _coroutines.Clear();
            _invokes.Clear();
            _pendingLoad = null;
            _asyncLoads.Clear();
            time = levelTime = realtime = _fixedAccumulator = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            smoothDeltaTime = FrameStep;
            FrameCount = 0;
            QuitRequested = false;
            loadedLevel = 0;
            loadedLevelName = "";
            Input.Clear();
            GUI.Clear();
            Physics.Clear();
            Screen.width = 1280;
            Screen.height = 720;
        }

        // ---- registry ----

        internal static void RegisterObject(GameObject go) { _objects.Add(go); }

        internal static void RegisterBehaviour(MonoBehaviour mb) { _behaviours.Add(mb); }

        internal static List<GameObject> LiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in _objects)
                if (!go.destroyed && !go.isPrefab) list.Add(go);
            return list;
        }

        /// <summary>The object and all its descendants, parents first.</summary>
        internal static List<GameObject> Hierarchy(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            AddHierarchy(root, list);
            return list;
        }

        static void AddHierarchy(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children.ToArray()) AddHierarchy(child.gameObject, list);
        }

        static IEnumerable<MonoBehaviour> BehavioursOf(GameObject go)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in go.components)
                if (c is MonoBehaviour && !c.destroyed) list.Add((MonoBehaviour)c);
            return list;
        }

        internal static void MarkPrefab(GameObject root)
        {
            HashSet<GameObject> set = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
            foreach (GameObject g in Hierarchy(root))
            {
                g.isPrefab = true;
                set.Add(g);
                foreach (MonoBehaviour mb in BehavioursOf(g)) mb.live = false;
            }
            StopCoroutinesOn(set);
        }

        internal static Array FindObjectsOfType(Type type)
        {
            List<object> found = new List<object>();
            foreach (GameObject go in _objects)
            {
                if (go.destroyed || go.isPrefab || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            Array result = Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return result;
        }

        // ---- messages ----

        sealed class MethodEntry
        {
            internal MethodInfo method;
            internal int parameters;
        }

        static readonly Dictionary<Type, Dictionary<string, MethodEntry>> _methods = new Dictionary<Type, Dictionary<string, MethodEntry>>();

        /// <summary>An instance method of the script by name, any visibility, taking argCount or no arguments.</summary>
        static MethodEntry FindMethod(Type type, string name, int argCount)
        {
            Dictionary<string, MethodEntry> byName;
            if (!_methods.TryGetValue(type, out byName)) _methods[type] = byName = new Dictionary<string, MethodEntry>();
            string key = argCount == 0 ? name : name + "/" + argCount;
            MethodEntry entry;
            if (byName.TryGetValue(key, out entry)) return entry;
            MethodInfo exact = null, bare = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && exact == null && bare == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == argCount && exact == null) exact = m;
                    else if (n == 0 && bare == null) bare = m;
                }
            }
            MethodInfo found = exact ?? bare;
            entry = found == null ? null : new MethodEntry { method = found, parameters = found.GetParameters().Length };
            byName[key] = entry;
            return entry;
        }

        internal static bool HasMethod(MonoBehaviour mb, string name) { return FindMethod(mb.GetType(), name, 0) != null; }

        /// <summary>Calls a message on a script; an exception is logged as the engine does and the loop goes on.</summary>
        internal static object Send(MonoBehaviour mb, string name, object arg = null, bool withArg = false)
        {
            MethodEntry entry = FindMethod(mb.GetType(), name, withArg ? 1 : 0);
            if (entry == null) return null;
            try
            {
                return entry.method.Invoke(mb, entry.parameters == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e, mb.GetType(), name);
            }
            catch (ArgumentException e)
            {
                LogException(e, mb.GetType(), name);
            }
            return null;
        }

        internal static void LogException(Exception e, Type type, string method)
        {
            // Logs one line with the exception type, its message and the script method, and writes
            // the full stack trace only when UNITY_TRACE is set, unlike Unity, whose console entry
            // for an exception always carries its stack trace.
            Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + (type == null ? "" : type.Name + ".") + method + ")");
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_TRACE"))) Console.Out.WriteLine(e.ToString());
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in _behaviours.ToArray())
            {
                if (!mb.live || mb.destroyed || !HasMethod(mb, message)) continue;
                EnsureStarted(mb);
                if (mb.live && !mb.destroyed) Send(mb, message);
            }
        }

        /// <summary>Sends a message to every script on the object (disabled scripts too, as the engine does).</summary>
        internal static void SendToObject(GameObject go, string message, object arg)
        {
            if (Object.IsDead(go) || go.isPrefab || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in BehavioursOf(go))
                if (mb.awoken && !mb.destroyed) Send(mb, message, arg, true);
        }

        static void SendToAll(string message, object arg, bool withArg)
        {
            foreach (MonoBehaviour mb in _behaviours.ToArray())
                if (mb.awoken && !mb.destroyed && !mb.gameObject.isPrefab && mb.gameObject.activeInHierarchy)
                    Send(mb, message, arg, withArg);
        }

        // ---- life cycle ----

        /// <summary>Brings a script's Awake/OnEnable/OnDisable in line with its object's state.</summary>
        internal static void Refresh(MonoBehaviour mb)
        {
            GameObject go = mb.gameObject;
            if (mb.destroyed || mb.dying || (object)go == null || go.dying || go.isPrefab || go.initializing) return;
            if (_building > 0)
            {
                if (_deferredSet.Add(mb)) _deferred.Add(mb);
                return;
            }
            bool active = go.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
                if (mb.destroyed || mb.dying) return;
                active = go.activeInHierarchy;
            }
            bool want = active && mb.enabled;
            if (want && !mb.live)
            {
                mb.live = true;
                Send(mb, "OnEnable");
            }
            else if (!want && mb.live)
            {
                mb.live = false;
                Send(mb, "OnDisable");
            }
        }

        /// <summary>After an activation change: stops coroutines of objects now inactive, then refreshes every script.</summary>
        internal static void RefreshHierarchy(GameObject root)
        {
            List<GameObject> all = Hierarchy(root);
            HashSet<GameObject> inactive = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
            foreach (GameObject g in all)
                if (!g.activeInHierarchy) inactive.Add(g);
            if (inactive.Count > 0) StopCoroutinesOn(inactive);
            foreach (GameObject g in all)
            {
                if (g.destroyed) continue;
                foreach (MonoBehaviour mb in BehavioursOf(g)) Refresh(mb);
            }
        }

        static void FlushDeferred()
        {
            while (_deferred.Count > 0)
            {
                MonoBehaviour[] batch = _deferred.ToArray();
                _deferred.Clear();
                _deferredSet.Clear();
                foreach (MonoBehaviour mb in batch) Refresh(mb);
            }
        }

        static void EnsureStarted(MonoBehaviour mb)
        {
            if (!mb.live || mb.started || mb.destroyed) return;
            mb.started = true;
            IEnumerator routine = Send(mb, "Start") as IEnumerator;
            if (routine != null && !mb.destroyed) StartCoroutine(mb, routine, null);
        }

        // ---- destruction ----

        internal static void DestroyLater(Object obj)
        {
            if (!Object.IsDead(obj) && !_pendingDestroy.Contains(obj)) _pendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsDead(obj) || obj.dying) return;
            if (obj is GameObject) DestroyGameObject((GameObject)obj);
            else if (obj is Transform) Debug.LogError("Destroying the Transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component) DestroyComponent((Component)obj);
            else obj.destroyed = true;
        }

        static void DestroyGameObject(GameObject root)
        {
            List<GameObject> all = Hierarchy(root);
            HashSet<GameObject> set = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
            foreach (GameObject g in all)
            {
                g.dying = true;
                set.Add(g);
            }
            foreach (GameObject g in all)
                foreach (MonoBehaviour mb in BehavioursOf(g))
                    if (mb.live)
                    {
                        mb.live = false;
                        Send(mb, "OnDisable");
                    }
            foreach (GameObject g in all)
                foreach (MonoBehaviour mb in BehavioursOf(g))
                    if (mb.awoken) Send(mb, "OnDestroy");
            StopCoroutinesOn(set);
            root.transform.DetachQuiet();
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
        }

        static void DestroyComponent(Component c)
        {
            c.dying = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null)
            {
                if (mb.live)
                {
                    mb.live = false;
                    Send(mb, "OnDisable");
                }
                if (mb.awoken) Send(mb, "OnDestroy");
                StopCoroutines(mb, null);
            }
            c.destroyed = true;
            if ((object)c.gameObject != null) c.gameObject.components.Remove(c);
        }

        static void ProcessDestroys()
        {
            for (int round = 0; round < 10 && _pendingDestroy.Count > 0; round++)
            {
                Object[] batch = _pendingDestroy.ToArray();
                _pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        // ---- instantiation ----

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsDead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject;
            if ((object)src == null && original is Component) src = ((Component)original).gameObject;
            if ((object)src == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(src, null, map, pairs);
            root.name = src.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
            root.transform.localPosition = position ?? src.transform.position;
            root.transform.localRotation = rotation ?? src.transform.rotation;
            root.transform.localScale = src.transform.localScale;
            foreach (GameObject g in Hierarchy(root)) g.initializing = false;
            foreach (KeyValuePair<Component, Component> p in pairs)
                if (p.Value is MonoBehaviour) Refresh((MonoBehaviour)p.Value);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name, true);
            go.tag = src.tag;
            go.layer = src.layer;
            go.SetActiveSelfQuiet(src.activeSelf);
            map[src] = go;
            foreach (Component c in src.components.ToArray())
            {
                if (c.destroyed) continue;
                Component d = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform)) go.Attach(d);
                map[c] = d;
                pairs.Add(new KeyValuePair<Component, Component>(c, d));
            }
            if ((object)parent != null) go.transform.AttachQuiet(parent);
            foreach (Transform child in src.transform.children.ToArray())
                if (!child.gameObject.destroyed) CloneTree(child.gameObject, go.transform, map, pairs);
            return go;
        }

        static readonly Dictionary<Type, List<FieldInfo>> _serializedFields = new Dictionary<Type, List<FieldInfo>>();
        static readonly Dictionary<Type, List<FieldInfo>> _engineFields = new Dictionary<Type, List<FieldInfo>>();

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Transform)
            {
                ((Transform)dst).CopyLocal((Transform)src);
                return;
            }
            if (src is Behaviour) ((Behaviour)dst)._enabled = ((Behaviour)src)._enabled;
            if (src is MonoBehaviour)
            {
                foreach (FieldInfo f in SerializedFields(src.GetType(), typeof(MonoBehaviour)))
                    f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, 0));
                return;
            }
            List<FieldInfo> fields;
            if (!_engineFields.TryGetValue(src.GetType(), out fields))
            {
                fields = new List<FieldInfo>();
                for (Type t = src.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly) fields.Add(f);
                _engineFields[src.GetType()] = fields;
            }
            foreach (FieldInfo f in fields)
            {
                object v = f.GetValue(src);
                if (v is Object) v = Remap((Object)v, map);
                f.SetValue(dst, v);
            }
        }

        /// <summary>Public, not [NonSerialized], not readonly fields of serializable types, from type up to stop.</summary>
        static List<FieldInfo> SerializedFields(Type type, Type stop)
        {
            List<FieldInfo> fields;
            if (_serializedFields.TryGetValue(type, out fields)) return fields;
            fields = new List<FieldInfo>();
            // Only public fields are collected, so a private field marked [SerializeField] is not
            // copied into a clone and keeps whatever its constructor gave it, unlike Unity, whose
            // Instantiate copies serialized private fields too.
            for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && !f.IsLiteral && IsSerializable(f.FieldType))
                        fields.Add(f);
            _serializedFields[type] = fields;
            return fields;
        }

        static bool IsSerializable(Type t)
        {
            if (typeof(Object).IsAssignableFrom(t) || t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsValueType) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            if (IsList(t)) return IsElement(t.GetGenericArguments()[0]);
            return IsSerializableClass(t);
        }

        static bool IsElement(Type t) { return !t.IsArray && !IsList(t) && IsSerializable(t); }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
                && t.Assembly != typeof(object).Assembly && t.Assembly != typeof(Engine).Assembly
                && (t.Namespace == null || !t.Namespace.StartsWith("System", StringComparison.Ordinal));
        }

        static Object Remap(Object o, Dictionary<object, object> map)
        {
            object mapped;
            return map.TryGetValue(o, out mapped) ? (Object)mapped : o;
        }

        /// <summary>A value as the engine's serializer would copy it into a clone.</summary>
        static object CopyValue(object v, Type declared, Dictionary<object, object> map, int depth)
        {
            if (typeof(Object).IsAssignableFrom(declared)) return v == null ? null : Remap((Object)v, map);
            if (declared == typeof(string)) return v ?? "";
            if (declared.IsValueType) return v;
            if (declared.IsArray)
            {
                Type e = declared.GetElementType();
                Array src = v as Array;
                Array dst = Array.CreateInstance(e, src == null ? 0 : src.Length);
                for (int i = 0; i < dst.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), e, map, depth), i);
                return dst;
            }
            if (IsList(declared))
            {
                Type e = declared.GetGenericArguments()[0];
                IList dst = (IList)Activator.CreateInstance(declared);
                if (v != null)
                    foreach (object x in (IList)v) dst.Add(CopyValue(x, e, map, depth));
                return dst;
            }
            if (depth >= 7) return null;
            Type rt = v != null ? v.GetType() : declared;
            if (rt.IsAbstract) return null;
            object source = v ?? Create(rt);
            object inst = Create(rt);
            foreach (FieldInfo f in SerializedFields(rt, typeof(object)))
                f.SetValue(inst, CopyValue(f.GetValue(source), f.FieldType, map, depth + 1));
            return inst;
        }

        static object Create(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(t);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            GameObject go = owner.gameObject;
            if (owner.destroyed || (object)go == null || go.isPrefab || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, name);
            co.stack.Push(routine);
            _coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static IEnumerator CallForEnumerator(MonoBehaviour mb, string methodName)
        {
            if (FindMethod(mb.GetType(), methodName, 0) == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Send(mb, methodName) as IEnumerator;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in _coroutines)
                if ((object)co.owner == owner && (name == null || co.name == name)) co.done = true;
        }

        static void StopCoroutinesOn(HashSet<GameObject> objects)
        {
            foreach (Coroutine co in _coroutines)
                if (objects.Contains(co.owner.gameObject)) co.done = true;
        }

        /// <summary>Runs the coroutine up to its next wait, or to its end.</summary>
        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0)
                {
                    co.done = true;
                    foreach (Coroutine waiting in _coroutines.ToArray())
                        if (!waiting.done && waiting.waitOn == co) Step(waiting);
                    return;
                }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    string iterator = top.GetType().Name;
                    int end = iterator.IndexOf('>');
                    LogException(e, co.owner.GetType(), iterator.StartsWith("<") && end > 1 ? iterator.Substring(1, end - 1) : iterator);
                    co.done = true;
                    return;
                }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    co.stack.Push((IEnumerator)y);
                    continue;
                }
                co.yieldFrame = FrameCount;
                co.yieldTick = _tick;
                co.waitOn = null;
                if (y is WaitForSeconds)
                {
                    co.wait = Coroutine.Wait.Seconds;
                    co.resumeAt = time + ((WaitForSeconds)y).seconds;
                }
                else if (y is WaitForEndOfFrame) co.wait = Coroutine.Wait.EndOfFrame;
                else if (y is WaitForFixedUpdate) co.wait = Coroutine.Wait.FixedUpdate;
                else if (y is WWW || y is AsyncOperation || y is Coroutine)
                {
                    co.wait = Coroutine.Wait.Until;
                    co.waitOn = y;
                }
                else co.wait = Coroutine.Wait.NextFrame;
                return;
            }
        }

        static bool Ready(Coroutine co, Coroutine.Wait phase)
        {
            if (phase != Coroutine.Wait.NextFrame) return co.wait == phase && co.yieldTick < _tick;
            if (co.yieldFrame >= FrameCount) return false;
            switch (co.wait)
            {
                case Coroutine.Wait.NextFrame: return true;
                case Coroutine.Wait.Seconds: return time + 1e-5 >= co.resumeAt;
                case Coroutine.Wait.Until:
                    if (co.waitOn is WWW) return ((WWW)co.waitOn).isDone;
                    if (co.waitOn is AsyncOperation) return ((AsyncOperation)co.waitOn).isDone;
                    return ((Coroutine)co.waitOn).done;
                default: return false;
            }
        }

        static void RunCoroutines(Coroutine.Wait phase)
        {
            _tick++;
            foreach (Coroutine co in _coroutines.ToArray())
                if (!co.done && Ready(co, phase)) Step(co);
            _coroutines.RemoveAll(c => c.done);
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
        {
            if (FindMethod(mb.GetType(), method, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            _invokes.Add(new InvokeCall { target = mb, method = method, due = time + delay });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            foreach (InvokeCall call in _invokes)
                if ((object)call.target == mb && call.method == method) call.cancelled = true;
            _invokes.RemoveAll(c => c.cancelled);
        }

        static void RunInvokes()
        {
            foreach (InvokeCall call in _invokes.ToArray())
            {
                if (call.cancelled) continue;
                if (Object.IsDead(call.target)) call.cancelled = true;
                else if (time + 1e-6 >= call.due)
                {
                    call.cancelled = true;
                    Send(call.target, call.method);
                }
            }
            _invokes.RemoveAll(c => c.cancelled);
        }

        // ---- levels ----

        static int SceneIndex(string name)
        {
            for (int i = 0; i < _scenes.Count; i++)
                if (_scenes[i].Key == name) return i;
            return -1;
        }

        static void LogUnknownLevel(string name)
        {
            Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
        }

        internal static void RequestLoad(string name)
        {
            if (SceneIndex(name) < 0) LogUnknownLevel(name);
            else _pendingLoad = name;
        }

        internal static AsyncOperation RequestLoadAsync(string name)
        {
            if (SceneIndex(name) < 0)
            {
                LogUnknownLevel(name);
                return null;
            }
            AsyncOperation op = new AsyncOperation(name);
            _asyncLoads.Add(op);
            return op;
        }

        static void ProcessLoads()
        {
            if (_pendingLoad != null)
            {
                string name = _pendingLoad;
                _pendingLoad = null;
                DoLoad(name);
            }
            foreach (AsyncOperation op in _asyncLoads.ToArray())
            {
                // Progress grows by a fixed 0.3 at each frame end rather than by real loading work
                // as in Unity: 0 becomes 0.3, then 0.6, then 0.9, with Math.Min keeping float
                // rounding from passing 0.9. On the fourth frame end the scene loads if
                // allowSceneActivation is set; otherwise the load waits at 0.9.
                if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.3f);
                else if (op.allowSceneActivation)
                {
                    _asyncLoads.Remove(op);
                    DoLoad(op.sceneName);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
        }

        static void DoLoad(string name, bool sendLoaded = true)
        {
            int index = SceneIndex(name);
            foreach (GameObject go in _objects.ToArray())
                if (!go.destroyed && !go.isPrefab && !go.persistent && (object)go.transform.parent == null) DestroyNow(go);
            _objects.RemoveAll(o => o.destroyed);
            _behaviours.RemoveAll(b => b.destroyed);
            loadedLevel = index;
            loadedLevelName = name;
            levelTime = 0;
            try
            {
                Build(_scenes[index].Value);
            }
            catch (Exception e)
            {
                LogException(e, null, "scene builder '" + name + "'");
            }
            if (sendLoaded) SendToAll("OnLevelWasLoaded", index, true);
        }

        internal static void Quit()
        {
            Debug.Log("Application.Quit()");
            SendToAll("OnApplicationQuit", null, false);
            // Quit only sets this flag: the frame in progress runs to its end and later direct
            // Frame calls still run, and only Run stops, unlike a built Unity player, which exits.
            QuitRequested = true;
            PlayerPrefs.Save();
        }
    }
}
