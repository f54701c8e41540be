// Stand-in for the Unity engine's player loop (UnityEngine): script messages, frames, coroutines,
// Invoke, Destroy, Instantiate and scene loads. EngineHost.Host is the host's entry beside Unity's
// API. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float time, int frame)> invokes = new List<(MonoBehaviour, string, float, int)>();
        static readonly List<(Object obj, float time)> delayed = new List<(Object, float)>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<Component> deferred;
        static string sceneToLoad;
        internal static int frame;
        internal static bool inFrame;
        internal static string activeScene = "";

        internal static GameObject[] LiveObjects() => all.Where(g => g.IsLive).ToArray();
        static MonoBehaviour[] Running() => LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();

        /// <summary>Calls a script message by name, public or not; false when the script has none.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg)
        {
            if (mb.destroyed) return false;
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            if (m == null) return false;
            object result = null;
            // An exception from a script message propagates and skips the frame's remaining calls
            // here, while Unity logs it and carries on with the other scripts.
            try { result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            if (result is IEnumerator routine) mb.StartCoroutine(routine);
            return true;
        }

        static void Wake(Component c)
        {
            if (!(c is Behaviour b) || b.awoken || c.destroyed) return;
            b.awoken = true;
            if (!(c is MonoBehaviour mb)) return;
            Call(mb, "Awake", null);
            if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
        }

        internal static void Added(Component c)
        {
            if (deferred != null) deferred.Add(c);
            else if (c.gameObject.IsLive && c.gameObject.activeInHierarchy) Wake(c);
        }

        /// <summary>Objects built inside get Awake and OnEnable only once all of them exist, as a scene load does.</summary>
        internal static void Build(Action build)
        {
            if (deferred != null) { build(); return; }
            deferred = new List<Component>();
            List<Component> built;
            try { build(); }
            finally { built = deferred; deferred = null; }
            foreach (Component c in built)
                if (c.gameObject.IsLive && c.gameObject.activeInHierarchy) Wake(c);
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (deferred != null || !go.IsLive) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is Behaviour b)) continue;
                if (active && !b.awoken) Wake(b);
                else if (b is MonoBehaviour mb && b.enabled && b.awoken)
                {
                    if (!active) Stop(mb);
                    Call(mb, active ? "OnEnable" : "OnDisable", null);
                }
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, active);
        }

        static void Stop(MonoBehaviour mb)
        {
            coroutines.RemoveAll(c => c.owner == mb);
            invokes.RemoveAll(i => i.owner == mb);
        }

        internal static void Step(Coroutine co)
        {
            if (!co.routine.MoveNext()) { coroutines.Remove(co); return; }
            co.wait = co.routine.Current;
            co.readyFrame = co.wait is WaitForEndOfFrame && inFrame ? frame : frame + 1;
            co.readyTime = co.wait is WaitForSeconds w ? Time.time + w.seconds : 0f;
            if (!coroutines.Contains(co)) coroutines.Add(co);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (coroutines.Contains(co) && (co.wait is WaitForEndOfFrame) == endOfFrame && frame >= co.readyFrame && Time.time >= co.readyTime)
                    Step(co);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t > 0) delayed.Add((obj, Time.time + t));
            else doomed.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform) DestroyNow(child.gameObject);
                foreach (Component c in g.components.Skip(1).ToArray()) DestroyNow(c);
                g.transform.parent?.Detach(g.transform);
                g.destroyed = g.transform.destroyed = true;
                all.Remove(g);
                return;
            }
            // Destroying a Transform destroys its whole object here, while Unity refuses to
            // destroy a Transform, logs an error and keeps the object.
            if (obj is Transform tr) { DestroyNow(tr.gameObject); return; }
            var comp = (Component)obj;
            if (comp is MonoBehaviour mb && mb.awoken && comp.gameObject.IsLive)
            {
                if (mb.enabled && comp.gameObject.activeInHierarchy) Call(mb, "OnDisable", null);
                Call(mb, "OnDestroy", null);
                Stop(mb);
            }
            comp.destroyed = true;
            comp.gameObject.components.Remove(comp);
        }

        /// <summary>Copies the whole hierarchy with its components and field values; references inside it point at the copy.</summary>
        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copies = new List<Component>();
            GameObject root = CopyTree(source, map, copies);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = position ?? source.transform.position;
            root.transform.localRotation = rotation ?? source.transform.rotation;
            foreach (Component c in copies)
                for (Type t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(c, Remap(f.GetValue(c), map));
            foreach (Component c in copies) Added(c);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<Component> copies)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActiveQuietly(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed))
            {
                var k = (Component)c.Copy();
                k.m_gameObject = copy;
                k.ResetEngineState();
                copy.components.Add(k);
                map[c] = k;
                copies.Add(k);
            }
            foreach (Transform child in source.transform)
                copy.transform.Attach(CopyTree(child.gameObject, map, copies).transform);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            if (value is Array a) { var b = (Array)a.Clone(); for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i); return b; }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object e in list) copy.Add(Remap(e, map));
                return copy;
            }
            return value;
        }

        internal static void LoadScene(string name)
        {
            if (inFrame) { sceneToLoad = name; return; }
            GameObject[] leaving;
            while ((leaving = LiveObjects().Where(g => g.transform.parent is null).ToArray()).Length > 0)
                foreach (GameObject g in leaving) DestroyNow(g);
            activeScene = name;
            Build(() => SceneManager.RaiseLoaded(name));
        }

        /// <summary>
        /// Unlike Unity, a frame never sends FixedUpdate and runs no physics. Triggers and
        /// collisions come only from Host.Trigger and Host.Collide.
        /// </summary>
        internal static void Frame(float dt)
        {
            frame++;
            inFrame = true;
            try
            {
                Time.deltaTime = dt * Time.timeScale;
                Time.time += Time.deltaTime;
                foreach (MonoBehaviour mb in Running())
                    if (mb.enabled && mb.awoken && !mb.started && !mb.destroyed) { mb.started = true; Call(mb, "Start", null); }
                foreach (MonoBehaviour mb in Running())
                    if (mb.enabled && mb.started) Call(mb, "Update", null);
                RunCoroutines(false);
                foreach (var i in invokes.ToArray())
                    if (frame >= i.frame && Time.time >= i.time && invokes.Remove(i)) Call(i.owner, i.method, null);
                foreach (var d in delayed.ToArray())
                    if (Time.time >= d.time && delayed.Remove(d)) doomed.Add(d.obj);
                foreach (MonoBehaviour mb in Running())
                    if (mb.enabled && mb.started) Call(mb, "LateUpdate", null);
                Camera cam = Camera.main;
                if (cam != null)
                    foreach (Renderer r in Object.FindObjectsOfType<Renderer>())
                        if (r.enabled && cam.Sees(r))
                            foreach (MonoBehaviour mb in r.gameObject.GetComponents<MonoBehaviour>()) Call(mb, "OnWillRenderObject", null);
                RunCoroutines(true);
            }
            finally
            {
                inFrame = false;
                Input.EndFrame();
            }
            while (doomed.Count > 0)
            {
                Object[] now = doomed.ToArray();
                doomed.Clear();
                foreach (Object o in now) DestroyNow(o);
            }
            if (sceneToLoad != null) { string name = sceneToLoad; sceneToLoad = null; LoadScene(name); }
        }

        internal static void Reset()
        {
            all.Clear(); coroutines.Clear(); invokes.Clear(); delayed.Clear(); doomed.Clear();
            sceneToLoad = null; deferred = null; activeScene = ""; inFrame = false;
            Time.time = 0; Time.timeScale = 1;
            Input.Clear();
            SceneManager.ClearHandlers();
        }
    }
}

namespace EngineHost
{
    using UnityEngine;

    /// <summary>The host's side of the engine stand-in: what the engine itself does in Unity.</summary>
    public static class Host
    {
        /// <summary>A prefab: outside the scene, it gets no messages and Find* does not see it.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { isPrefab = true };

        /// <summary>Builds objects as a scene load would: Awake and OnEnable once all exist.</summary>
        public static void Build(Action build) => Engine.Build(build);

        public static void Frame(float deltaTime = 1f / 60f) => Engine.Frame(deltaTime);

        /// <summary>Runs frames for the given (unscaled) seconds.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Engine.Frame(deltaTime);
        }

        public static void Press(KeyCode key) => Input.Press(key.ToString());
        public static void Release(KeyCode key) => Input.Release(key.ToString());
        public static void PressButton(string name) => Input.Press("button:" + name);
        public static void ReleaseButton(string name) => Input.Release("button:" + name);

        /// <summary>Both objects get OnTrigger{phase}2D with the other's collider, as overlapping triggers do.</summary>
        public static void Trigger(GameObject a, GameObject b, string phase = "Enter")
        {
            a.SendMessage("OnTrigger" + phase + "2D", b.GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
            b.SendMessage("OnTrigger" + phase + "2D", a.GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>target gets OnCollisionEnter2D from other, touching with the given normal.</summary>
        public static void Collide(GameObject target, GameObject other, Vector2 normal) =>
            target.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other, collider = other.GetComponent<Collider2D>(), contacts = new[] { new ContactPoint2D { normal = normal } } }, SendMessageOptions.DontRequireReceiver);

        /// <summary>Clears the scene, time, input and scene handlers, for a fresh run.</summary>
        public static void Reset() => Engine.Reset();
    }
}
