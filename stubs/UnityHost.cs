// The stand-in engine's host side: object lifetime, message dispatch, the frame loop, Invoke, coroutines and scene loading.
// The example (the start) and the tests drive the game through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        class Inv { public MonoBehaviour mb; public string name; public float at, repeat; }
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly List<Inv> invokes = new List<Inv>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly List<Action> later = new List<Action>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int deferring;
        static float fixedAcc;
        internal static int buildingAsset, activeScene = -1;

        /// <summary>
        /// Each Frame adds exactly this many seconds to the clocks it advances, whatever wall-clock
        /// time passes, so runs repeat exactly; Unity measures each frame's real duration instead.
        /// </summary>
        public static float FrameLength = 1f / 30f;
        public static bool QuitRequested;
        public static bool Echo = true;
        public static readonly List<string> Log = new List<string>();
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void Print(object message)
        {
            string line = message?.ToString() ?? "Null";
            Log.Add(line);
            if (Echo) Console.WriteLine(line);
        }
        internal static void Fail(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Errors.Add(e);
            Print("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // ---- scenes and prefabs ----
        public static void RegisterScene(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);
        internal static string SceneName(int index) => scenes.TryGetValue(index, out var s) ? s.name : "";
        /// <summary>
        /// A name with no registered scene makes First throw InvalidOperationException; Unity only
        /// logs an error for a scene that is not in the build.
        /// </summary>
        internal static int SceneIndex(string name) => scenes.First(s => s.Value.name == name).Key;
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            buildingAsset++;
            try { var go = new GameObject(name); build(go); return go; }
            finally { buildingAsset--; }
        }
        public static void Start(int buildIndex) => Load(new AsyncOperation { scene = buildIndex });
        internal static AsyncOperation RequestLoad(int index) { var op = new AsyncOperation { scene = index }; loads.Add(op); return op; }
        static void Load(AsyncOperation op)
        {
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.keep).ToArray()) DestroyNow(go);
            activeScene = op.scene;
            Deferred(scenes[op.scene].build);
            op.isDone = true;
        }
        static void Deferred(Action build)
        {
            deferring++;
            try { build(); }
            finally { if (--deferring == 0) Flush(); }
        }
        static void Flush()
        {
            var list = pendingAwake.ToArray();
            pendingAwake.Clear();
            foreach (var mb in list) if (mb && !mb.awoken && mb.gameObject.activeInHierarchy) AwakeNow(mb);
        }

        // ---- object lifetime ----
        internal static void Register(GameObject go) { if (!go.asset) objects.Add(go); }
        internal static IEnumerable<GameObject> Objects() => objects.ToArray();
        internal static IEnumerable<Object> Live(Type type) => type == typeof(GameObject)
            ? objects.Where(g => g.activeInHierarchy).ToArray()
            : objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();

        internal static void Added(Component c)
        {
            if (c.gameObject.asset || !(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (deferring > 0) pendingAwake.Add(mb);
            else if (c.gameObject.activeInHierarchy) AwakeNow(mb);
        }
        static void AwakeNow(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }
        static IEnumerable<MonoBehaviour> Hierarchy(GameObject go, bool skipInactive)
        {
            foreach (var c in go.components.OfType<MonoBehaviour>().ToArray()) yield return c;
            foreach (var t in go.transform.children.ToArray())
                if (!skipInactive || t.gameObject.active)
                    foreach (var c in Hierarchy(t.gameObject, skipInactive)) yield return c;
        }
        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go.asset || deferring > 0) return;
            foreach (var mb in Hierarchy(go, true).ToArray())
            {
                if (!mb) continue;
                if (nowActive) { if (!mb.awoken) AwakeNow(mb); else if (mb.enabled) Call(mb, "OnEnable"); }
                else
                {
                    if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                    foreach (var co in mb.coroutines) co.done = true;
                }
            }
        }
        internal static void EnabledChanged(MonoBehaviour mb, bool on)
        {
            if (mb.gameObject.asset || deferring > 0 || !mb.awoken) return;
            Call(mb, on ? "OnEnable" : "OnDisable");
        }

        internal static void ScheduleDestroy(Object obj, float t) => destroys.Add((obj, Time.time + t));
        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                var all = Hierarchy(go, false).ToArray();
                bool active = go.activeInHierarchy;
                foreach (var mb in all) if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy && active) Call(mb, "OnDisable");
                foreach (var mb in all) if (mb.awoken) Call(mb, "OnDestroy");
                Kill(go);
                go.transform.parentT?.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.isActiveAndEnabled) Call(mb, "OnDisable");
                    Call(mb, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                KillComponent(c);
            }
            else obj.destroyed = true;
        }
        static void Kill(GameObject go)
        {
            foreach (var t in go.transform.children.ToArray()) Kill(t.gameObject);
            foreach (var c in go.components) KillComponent(c);
            go.destroyed = true;
            objects.Remove(go);
        }
        static void KillComponent(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                foreach (var co in mb.coroutines) co.done = true;
                invokes.RemoveAll(i => i.mb == mb);
            }
        }

        // ---- Instantiate: deep clone of the hierarchy, references inside it pointed at the copies ----
        static readonly HashSet<Type> engineTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform) };
        internal static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) return original.ShallowCopy();
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copies = new List<Component>();
            // Raising deferring holds the copies' Awake until the outermost deferral ends. Inside
            // a scene build that is the end of the build, so code after Instantiate there meets
            // copies not yet awake, whereas Unity awakes an active clone before Instantiate
            // returns.
            deferring++;
            GameObject root;
            try
            {
                root = CloneGo(srcGo, map, copies);
                foreach (var c in copies) Remap(c, map);
                if (srcGo.transform.parent != null && parent == null)
                {
                    root.transform.localPosition = srcGo.transform.position;
                    root.transform.localRotation = srcGo.transform.rotation;
                }
                if (parent != null) root.transform.SetParent(parent, false);
                if (pos.HasValue) { root.transform.position = pos.Value; root.transform.rotation = rot.Value; }
            }
            finally { if (--deferring == 0) Flush(); }
            return map[original];
        }
        static GameObject CloneGo(GameObject s, Dictionary<Object, Object> map, List<Component> copies)
        {
            var g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
            g.active = s.active;
            map[s] = g;
            g.components.Clear();
            foreach (var c in s.components)
            {
                var c2 = (Component)c.ShallowCopy();
                c2.gameObject = g;
                g.components.Add(c2);
                map[c] = c2;
                copies.Add(c2);
                if (c2 is Transform t) { t.children = new List<Transform>(); t.parentT = null; g.transform = t; }
                if (c2 is MonoBehaviour mb) { mb.awoken = mb.started = false; mb.coroutines = new List<Coroutine>(); }
            }
            foreach (var c in g.components.ToArray()) if (!(c is Transform)) Added(c);
            foreach (var child in s.transform.children)
            {
                var gc = CloneGo(child.gameObject, map, copies);
                gc.transform.parentT = g.transform;
                g.transform.children.Add(gc.transform);
            }
            return g;
        }
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            // Every instance field that the script's own classes declare is remapped, serialized
            // or not, while a reference held inside a nested object stays on the original. Unity's
            // Instantiate copies and remaps only serialized fields, nested serializable classes
            // included.
            for (var t = c.GetType(); t != null && !engineTypes.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o) { if (map.TryGetValue(o, out var n)) f.SetValue(c, n); }
                    else if (v is Array a && !f.IsInitOnly)
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var n)) copy.SetValue(n, i);
                        f.SetValue(c, copy);
                    }
                    else if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>) && !f.IsInitOnly)
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var e in l) copy.Add(e is Object eo && map.TryGetValue(eo, out var n) ? n : e);
                        f.SetValue(c, copy);
                    }
                }
        }

        // ---- messages ----
        public static MethodInfo FindMethod(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }
        static void Call(MonoBehaviour mb, string name, object arg = null, bool withArg = false)
        {
            var m = (withArg ? FindMethod(mb.GetType(), name, 1) : null) ?? FindMethod(mb.GetType(), name, 0);
            if (m == null) return;
            try
            {
                var r = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (r is IEnumerator e && name == "Start") mb.StartCoroutine(e);
            }
            catch (Exception e) { Fail(e); }
        }
        /// <summary>
        /// A message that no behaviour handles is dropped without a word; Unity's SendMessage, with
        /// its default RequireReceiver option, logs an error.
        /// </summary>
        public static void Send(GameObject go, string message, object arg)
        {
            if (!go || go.asset || !go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray()) if (mb && mb.awoken) Call(mb, message, arg, true);
        }
        // Sends a message to every awake behaviour, as the engine does for OnApplicationPause.
        public static void Broadcast(string message, object arg)
        {
            foreach (var mb in behaviours.ToArray()) if (mb && mb.awoken && mb.isActiveAndEnabled) Call(mb, message, arg, true);
        }

        // Runs an SDK's callback in the next frame, as an asynchronous answer arrives.
        public static void Later(Action a) => later.Add(a);

        internal static void AddInvoke(MonoBehaviour mb, string name, float t, float repeat) =>
            invokes.Add(new Inv { mb = mb, name = name, at = Time.time + t, repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour mb, string name) => invokes.RemoveAll(i => i.mb == mb && (name == null || i.name == name));
        internal static bool IsInvoking(MonoBehaviour mb, string name) => invokes.Any(i => i.mb == mb && i.name == name);

        // ---- the frame loop ----
        static void Each(string message)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb && mb.awoken && mb.started && mb.isActiveAndEnabled && FindMethod(mb.GetType(), message, 0) != null) Call(mb, message);
        }
        static void StartPass()
        {
            foreach (var mb in behaviours.ToArray())
                if (mb && mb.awoken && !mb.started && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start"); }
        }
        public static void Frame()
        {
            Input.BeginFrame();
            GUI.BeginFrame();
            Time.frameCount++;
            Time.frameDelta = FrameLength;
            Time.unscaled += FrameLength;
            Time.scaledTime += FrameLength * Time.timeScale;
            StartPass();
            for (fixedAcc += FrameLength * Time.timeScale; fixedAcc >= Time.fixedDeltaTime - 1e-5f; fixedAcc -= Time.fixedDeltaTime)
            {
                Time.inFixed = true;
                try { Each("FixedUpdate"); Physics.Step(Time.fixedDeltaTime); }
                finally { Time.inFixed = false; }
            }
            StartPass();
            Each("Update");
            foreach (var a in later.ToArray()) { later.Remove(a); try { a(); } catch (Exception e) { Fail(e); } }
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.time < i.at) continue;
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                if (i.mb) Call(i.mb, i.name);
            }
            foreach (var mb in behaviours.ToArray())
            {
                mb.coroutines.RemoveAll(c => c.done);
                foreach (var co in mb.coroutines.ToArray()) if (!co.done && co.stepped != Time.frameCount && co.Ready()) co.Step();
            }
            Each("LateUpdate");
            Each("OnGUI");
            foreach (var d in destroys.ToArray()) if (d.at <= Time.time) { destroys.Remove(d); DestroyNow(d.obj); }
            var load = loads.LastOrDefault(l => l.allowSceneActivation);
            if (load != null) { loads.RemoveAll(l => l.allowSceneActivation); Load(load); }
            Input.EndFrame();
        }
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f && !QuitRequested; t += FrameLength) Frame();
        }

        public static void Reset()
        {
            foreach (var go in objects.ToArray()) Kill(go);
            objects.Clear(); behaviours.Clear(); pendingAwake.Clear(); invokes.Clear(); later.Clear(); destroys.Clear(); loads.Clear(); scenes.Clear();
            deferring = buildingAsset = 0; fixedAcc = 0; activeScene = -1;
            QuitRequested = false; Log.Clear(); Errors.Clear();
            foreach (var t in typeof(Host).Assembly.GetTypes())
                t.GetMethod("ResetState", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(null, null);
        }
    }
}
