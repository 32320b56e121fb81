// Stand-in for the Unity player loop: the host's part that Unity itself runs. It keeps the scene's
// objects, sends the messages (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI,
// OnDisable, OnDestroy, OnLevelWasLoaded), runs coroutines and Invoke on scaled time, destroys at
// the end of the frame, loads scenes from the build list and gives components the defaults that
// Unity's serializer gives. The player (player/) registers the scenes and prefabs and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static int deferring;
        static int pendingLoad = -1;
        static AsyncOperation pendingAsync;
        static float fixedAccumulator;
        internal static bool buildingAsset;

        /// <summary>Set by Application.Quit; the player stops its loop.</summary>
        public static bool quitRequested;
        /// <summary>Every line printed since the last Reset (Debug.Log, OpenURL, the services).</summary>
        public static readonly List<string> output = new List<string>();

        public static void Print(string line)
        {
            output.Add(line);
            Console.WriteLine(line);
        }

        // ---------------------------------------------------------------- build list
        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));
        public static int SceneCount => scenes.Count;
        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
        internal static AsyncOperation RequestLoad(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene " + index + " couldn't be loaded: it is not in the build list");
                return new AsyncOperation();
            }
            pendingLoad = index;
            return pendingAsync = new AsyncOperation();
        }

        /// <summary>Loads a scene now, as the player does with scene 0 at start.</summary>
        public static void LoadNow(int index) { pendingLoad = index; PerformLoad(); }

        static void PerformLoad()
        {
            int index = pendingLoad;
            AsyncOperation op = pendingAsync;
            pendingLoad = -1; pendingAsync = null;
            foreach (GameObject g in objects.ToList())
                if (!g.destroyed && g.transform.parent == null && !g.kept) DestroyNow(g);
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].name;
            int first = objects.Count;
            deferring++;
            try { scenes[index].build(); }
            finally { deferring--; }
            foreach (GameObject g in objects.Skip(first).ToList()) Awaken(g);
            foreach (GameObject g in LiveObjects().ToList())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToList())
                        if (c is MonoBehaviour b && b.awoken && !b.destroyed)
                            CallMessage(b, "OnLevelWasLoaded", new object[] { index });
            if (op != null) op.isDone = true;
        }

        // ---------------------------------------------------------------- objects
        internal static void Register(GameObject g)
        {
            if (!g.isAsset) objects.Add(g);
        }
        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed);

        internal static IEnumerable<Object> FindAll(Type t)
        {
            foreach (GameObject g in LiveObjects().ToList())
            {
                if (!g.activeInHierarchy) continue;
                if (t.IsInstanceOfType(g)) yield return g;
                foreach (Component c in g.components)
                    if (t.IsInstanceOfType(c) && !c.destroyed) yield return c;
            }
        }

        internal static void Attach(GameObject g, Component c)
        {
            c.go = g;
            g.components.Add(c);
        }

        internal static Component AddComponent(GameObject g, Type t)
        {
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (g.GetComponent(r.type) == null) AddComponent(g, r.type);
            Component c = (Component)Activator.CreateInstance(t, true);
            Attach(g, c);
            FillSerialized(c, 0);
            if (c is Behaviour b && !g.isAsset && deferring == 0 && g.activeInHierarchy) Awaken(b);
            return c;
        }

        static void Awaken(GameObject g)
        {
            if (g.destroyed || g.isAsset || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToList())
                if (c is Behaviour b && !b.destroyed) Awaken(b);
        }

        static void Awaken(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                CallMessage(b, "Awake", null);
                if (b.enabledValue && !b.destroyed && b.gameObject.activeInHierarchy) CallMessage(b, "OnEnable", null);
            }
            else if (b.enabledValue) CallMessage(b, "OnEnable", null);
        }

        internal static void ActiveChanged(GameObject top, bool nowActive)
        {
            if (top.isAsset || deferring > 0) return;
            foreach (GameObject g in top.transform.Hierarchy().ToList())
            {
                bool chain = true;
                for (Transform t = g.transform; t != top.transform; t = t.parentT)
                    if (!t.gameObject.activeSelfValue) chain = false;
                if (!chain) continue;
                foreach (Component c in g.components.ToList())
                {
                    if (!(c is Behaviour b) || b.destroyed) continue;
                    if (nowActive) Awaken(b);
                    else if (b.awoken && b.enabledValue) CallMessage(b, "OnDisable", null);
                }
            }
        }

        /// <summary>Unity's serializer: null arrays, lists and [Serializable] class fields get a new empty value.</summary>
        static void FillSerialized(object o, int depth)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in SerializedFields(o.GetType()))
            {
                Type ft = f.FieldType;
                if (f.GetValue(o) != null || typeof(Object).IsAssignableFrom(ft)) continue;
                object v = null;
                if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
                else if (ft.IsClass && ft != typeof(string) && ft.IsSerializable && !typeof(Delegate).IsAssignableFrom(ft))
                {
                    v = ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                        ? Activator.CreateInstance(ft, true) : RuntimeHelpers.GetUninitializedObject(ft);
                    FillSerialized(v, depth + 1);
                }
                if (v != null) f.SetValue(o, v);
            }
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        /// <summary>Public and [SerializeField] fields of scripts; every field of the engine's own components.</summary>
        static FieldInfo[] SerializedFields(Type t)
        {
            if (fieldCache.TryGetValue(t, out FieldInfo[] r)) return r;
            var list = new List<FieldInfo>();
            bool engineType = t.Assembly == typeof(Object).Assembly;
            for (Type x = t; x != null && x != typeof(Object) && x != typeof(Component) && x != typeof(Behaviour)
                 && x != typeof(MonoBehaviour) && x != typeof(Transform) && x != typeof(object); x = x.BaseType)
                foreach (FieldInfo f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || engineType || f.IsDefined(typeof(SerializeField))))
                        list.Add(f);
            return fieldCache[t] = list.ToArray();
        }

        // ---------------------------------------------------------------- instantiate
        internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return CloneAsset(original);
            var map = new Dictionary<object, object>();
            deferring++;
            GameObject root;
            try
            {
                root = CloneObject(src, null, map);
                root.name = src.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform))
                        foreach (FieldInfo f in SerializedFields(from.GetType()))
                            f.SetValue(pair.Value, CloneValue(f.GetValue(from), map, 0));
            }
            finally { deferring--; }
            if (pos.HasValue) root.transform.position = pos.Value;
            if (rot.HasValue) root.transform.rotation = rot.Value;
            if (deferring == 0) foreach (GameObject g in root.transform.Hierarchy().ToList()) Awaken(g);
            return original is Component ? (Object)map[original] : root;
        }

        static GameObject CloneObject(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name, src.transform.GetType());
            map[src] = g;
            g.tag = src.tag; g.layer = src.layer; g.activeSelfValue = src.activeSelfValue;
            Transform st = src.transform, t = g.transform;
            map[st] = t;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            if (st is RectTransform sr && t is RectTransform tr)
            {
                tr.anchorMin = sr.anchorMin; tr.anchorMax = sr.anchorMax; tr.anchoredPosition = sr.anchoredPosition;
                tr.offsetMin = sr.offsetMin; tr.offsetMax = sr.offsetMax;
            }
            foreach (Component c in src.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(g, n);
                if (c is Behaviour cb) ((Behaviour)n).enabledValue = cb.enabledValue;
                map[c] = n;
            }
            foreach (Transform child in st.children.ToList()) CloneObject(child.gameObject, t, map);
            return g;
        }

        static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || depth > 8) return v;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (v is IList l && t.IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in l) n.Add(CloneValue(e, map, depth + 1));
                return n;
            }
            // A value whose type comes from the core library and is neither an array nor a generic
            // list, such as a Dictionary in a public field, is given to the clone as the same
            // instance. Unity does not serialize such a field, so in Unity the clone keeps the
            // value from its own initializer.
            if ((!t.IsSerializable && !t.IsValueType) || t.Assembly == typeof(object).Assembly) return v;
            object copy = t.IsValueType ? v : RuntimeHelpers.GetUninitializedObject(t);
            if (t.IsValueType) copy = RuntimeHelpers.GetObjectValue(v);
            for (Type x = t; x != null && x != typeof(object) && x != typeof(ValueType); x = x.BaseType)
                foreach (FieldInfo f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized) f.SetValue(copy, CloneValue(f.GetValue(v), map, depth + 1));
            return copy;
        }

        static Object CloneAsset(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            // The asset clone gets the original's field values unchanged, so arrays, lists and
            // nested class instances are shared by both objects. Unity copies serialized data in
            // depth when it instantiates an asset, so there the copy gets its own arrays and
            // lists.
            foreach (FieldInfo f in SerializedFields(original.GetType())) f.SetValue(copy, f.GetValue(original));
            copy.name = original.name + "(Clone)";
            return copy;
        }

        // ---------------------------------------------------------------- destroy
        internal static void Destroy(Object o, float t)
        {
            if (o is null || o.destroyed) return;
            destroyQueue.Add((o, Time.time + t));
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (GameObject x in g.transform.Hierarchy().ToList())
                {
                    bool active = x.activeInHierarchy;
                    foreach (Component c in x.components.ToList())
                        if (c is MonoBehaviour b && b.awoken)
                        {
                            if (active && b.enabledValue) CallMessage(b, "OnDisable", null);
                            CallMessage(b, "OnDestroy", null);
                        }
                }
                foreach (GameObject x in g.transform.Hierarchy().ToList())
                {
                    x.destroyed = true;
                    foreach (Component c in x.components) c.destroyed = true;
                }
                g.transform.parentT?.children.Remove(g.transform);
                objects.RemoveAll(x => x.destroyed);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b && b.awoken)
                {
                    if (c.gameObject.activeInHierarchy && b.enabledValue) CallMessage(b, "OnDisable", null);
                    CallMessage(b, "OnDestroy", null);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        // ---------------------------------------------------------------- messages
        internal static MethodInfo FindMethod(Type t, string name, int argc = -1)
        {
            if (methodCache.TryGetValue((t, name, argc), out MethodInfo m)) return m;
            for (Type x = t; x != null && m == null && x != typeof(object); x = x.BaseType)
            {
                var found = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(mi => mi.Name == name && !mi.IsGenericMethod).ToList();
                m = found.FirstOrDefault(mi => argc < 0 ? mi.GetParameters().Length <= 1 : mi.GetParameters().Length == argc)
                    ?? (argc < 0 ? found.FirstOrDefault() : null);
            }
            return methodCache[(t, name, argc)] = m;
        }

        /// <summary>Calls a message by name on one component; an exception is logged and the frame goes on.</summary>
        public static object CallMessage(Component c, string name, object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] call = null;
            if (ps.Length == 1)
                call = new[] { args != null && args.Length > 0 ? Convert(args[0], ps[0].ParameterType) : Default(ps[0].ParameterType) };
            try
            {
                object r = m.Invoke(c, call);
                if (name == "Start" && r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
                return r;
            }
            catch (TargetInvocationException ex)
            {
                LogException(c, name, ex.InnerException);
                return null;
            }
        }

        internal static object Convert(object v, Type t)
        {
            if (v == null || t.IsInstanceOfType(v)) return v;
            if (t.IsEnum) return Enum.ToObject(t, v);
            try { return System.Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture); }
            catch { return v; }
        }
        static object Default(Type t) => t.IsValueType ? Activator.CreateInstance(t) : null;

        static void LogException(Component c, string where, Exception ex)
        {
            string frame = ex.StackTrace?.Split('\n').FirstOrDefault()?.Trim() ?? "";
            Print($"{ex.GetType().Name}: {ex.Message} ({c.GetType().Name}.{where}) {frame}");
        }

        // ---------------------------------------------------------------- coroutines and Invoke
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = owner };
            Step(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception ex)
            {
                c.done = true;
                LogException(c.owner, "coroutine", ex);
                return;
            }
            object w = c.routine.Current;
            if (w is WaitForSeconds s) w = new Wait { until = Time.time + s.seconds };
            else if (w is IEnumerator nested) w = StartCoroutine(c.owner, nested);
            else if (w == null || !(w is YieldInstruction || w is WWW)) w = new Wait { frame = Time.frameCount };
            c.waitingOn = w;
        }

        class Wait { public float until = float.NegativeInfinity; public int frame = -1; }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            switch (c.waitingOn)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case Wait w: return !endOfFrame && Time.frameCount > w.frame && Time.time >= w.until;
                case WWW www: return !endOfFrame && www.isDone;
                case AsyncOperation op: return !endOfFrame && op.isDone;
                case Coroutine n: return !endOfFrame && n.done;
                default: return !endOfFrame;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (Ready(c, endOfFrame)) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines) if (c.owner == (object)owner) c.done = true;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Time.time + delay));
        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (!i.owner.destroyed) CallMessage(i.owner, i.method, null);
            }
        }

        // ---------------------------------------------------------------- the frame
        static void Broadcast(string message)
        {
            foreach (GameObject g in objects.ToList())
                foreach (Component c in g.components.ToList())
                    if (c is MonoBehaviour b && b.started && b.enabledValue && !b.destroyed && g.activeInHierarchy)
                        CallMessage(b, message, null);
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (GameObject g in objects.ToList())
                    foreach (Component c in g.components.ToList())
                        if (c is MonoBehaviour b && !b.started && b.awoken && b.enabledValue && !b.destroyed && g.activeInHierarchy)
                        {
                            b.started = any = true;
                            CallMessage(b, "Start", null);
                        }
            }
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            // Every frame advances by one fixed step, 1/targetFrameRate seconds or 1/60 when no
            // rate is set, and realtimeSinceStartup and unscaledDeltaTime take that same step.
            // Unity instead measures the real time that passed between frames.
            float frameTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            Time.frameCount++;
            Time.realtimeSinceStartup += frameTime;
            Time.unscaledDeltaTime = frameTime;
            float dt = frameTime * Time.timeScale;
            Time.time += dt;

            RunStarts();
            fixedAccumulator += dt;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt;
            Broadcast("Update");
            RunCoroutines(false);
            RunInvokes();
            DG.Tweening.DOTween.ManualUpdateAll(dt);
            Broadcast("LateUpdate");
            GUI.BeginFrame();
            // OnGUI runs once per behaviour per frame here, and GUI state is reset before each
            // call. Unity calls OnGUI several times per frame: for layout, for repaint and for
            // each input event.
            foreach (GameObject g in objects.ToList())
                foreach (Component c in g.components.ToList())
                    if (c is MonoBehaviour b && b.started && b.enabledValue && !b.destroyed && g.activeInHierarchy)
                    {
                        GUI.ResetState();
                        CallMessage(b, "OnGUI", null);
                    }
            GUI.EndFrame();
            RunCoroutines(true);
            foreach (var d in destroyQueue.Where(d => d.at <= Time.time + 1e-6f).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
            Input.EndFrame();
            if (pendingLoad >= 0) PerformLoad();
        }

        /// <summary>Ends the run: destroys every object, kept ones too, and clears all state, as a new start of the game.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList())
                if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); output.Clear();
            pendingLoad = -1; pendingAsync = null; fixedAccumulator = 0; quitRequested = false;
            Time.Reset();
            Input.EndFrame();
            Input.Clear();
            GUI.Clear();
            Resources.Clear();
            PlayerPrefs.Reload();
            Physics.Clear();
            Application.loadedLevel = -1; Application.loadedLevelName = "";
            UnityEngine.Advertisements.Advertisement.Reset();
            Social.Reset();
            DG.Tweening.DOTween.KillAll();
        }
    }
}
