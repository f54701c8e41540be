// Stand-in for the Unity engine's object model (UnityEngine): objects, components, transforms and
// script messages, driven by the frames that EngineHost.Host runs. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class Object
    {
        string m_name;
        internal bool destroyed;

        public virtual string name { get => m_name; set => m_name = value; }

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o is null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Gives only the bare name here, unlike Unity, whose ToString adds the object's type in
        /// parentheses after the name.
        /// </summary>
        public override string ToString() => name;

        internal Object Copy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Instantiate(original, position, rotation);

        /// <summary>Takes effect at the end of the frame, or t seconds later.</summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        bool m_active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { m_gameObject = this });
            Engine.all.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => m_active;
        public bool activeInHierarchy => m_active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>In the scene: not destroyed and not part of a prefab.</summary>
        internal bool IsLive { get { Transform t = transform; while (t.parent is not null) t = t.parent; return !destroyed && !t.gameObject.isPrefab; } }

        internal void SetActiveQuietly(bool value) => m_active = value;
        public void SetActive(bool value)
        {
            if (value == m_active) return;
            bool was = activeInHierarchy;
            m_active = value;
            if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.m_gameObject = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() where T : class => components.FirstOrDefault(c => !c.destroyed && c is T) as T;
        public T[] GetComponents<T>() where T : class => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
        {
            var found = new List<T>();
            void Walk(GameObject g)
            {
                if (!includeInactive && !g.activeInHierarchy) return;
                found.AddRange(g.GetComponents<T>());
                foreach (Transform child in g.transform) Walk(child.gameObject);
            }
            Walk(this);
            return found.ToArray();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var b in GetComponents<MonoBehaviour>()) received |= Engine.Call(b, methodName, value);
            // In this stub a missing receiver is only written as a plain log line, unlike Unity,
            // which reports it as an error.
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.LiveObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject.transform;
        public string tag { get => m_gameObject.tag; set => m_gameObject.tag = value; }
        public override string name { get => m_gameObject.name; set => m_gameObject.name = value; }
        public T GetComponent<T>() where T : class => m_gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class => m_gameObject.GetComponentsInChildren<T>(includeInactive);
        /// <summary>Clears what the engine tracks for a live component, for a copy.</summary>
        internal virtual void ResetEngineState() { }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        internal bool awoken;
        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (value == m_enabled) return;
                m_enabled = value;
                if (awoken && m_gameObject.IsLive && m_gameObject.activeInHierarchy && this is MonoBehaviour mb)
                    Engine.Call(mb, value ? "OnEnable" : "OnDisable", null);
            }
        }
        internal override void ResetEngineState() => awoken = false;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object wait;
        internal int readyFrame;
        internal float readyTime;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { routine = routine, owner = this };
            Engine.Step(co);
            return co;
        }
        public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);
        public void Invoke(string methodName, float time) =>
            Engine.invokes.Add((this, methodName, Time.time + time, Engine.frame + 1));
        internal override void ResetEngineState() { base.ResetEngineState(); started = false; }
    }

    public class Transform : Component, IEnumerable
    {
        Transform m_parent;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => m_parent;
            // Only the world position survives a change of parent. localRotation and localScale
            // are left as they were, so world rotation and scale can change, unlike Unity, which
            // keeps all three.
            set
            {
                Vector3 world = position;
                m_parent?.children.Remove(this);
                m_parent = value;
                value?.children.Add(this);
                position = world;
            }
        }
        public Vector3 lossyScale => m_parent is null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale);
        public Quaternion rotation => m_parent is null ? localRotation : m_parent.rotation * localRotation;
        public Vector3 position
        {
            get => m_parent is null ? localPosition : m_parent.position + m_parent.rotation * Vector3.Scale(m_parent.lossyScale, localPosition);
            set
            {
                if (m_parent is null) { localPosition = value; return; }
                Vector3 p = Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position), s = m_parent.lossyScale;
                localPosition = new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
            }
        }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/')) { t = t.children.FirstOrDefault(c => c.name == part); if (t is null) return null; }
            return t;
        }
        public Transform FindChild(string name) => Find(name);
        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
        internal void Attach(Transform child) { child.m_parent = this; children.Add(child); }
        internal void Detach(Transform child) { children.Remove(child); child.m_parent = null; }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes the message to standard output in this stub, unlike Unity, which sends it to its
        /// Console and log file.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }
}
