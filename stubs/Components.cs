// Stand-in for the Unity engine's services and built-in components (UnityEngine,
// UnityEngine.SceneManagement): time, input, saved preferences, files, and components that hold
// state only (physics is not simulated; rendering and sound are not rebuilt). Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>0 freezes deltaTime, time and the waits that follow it.</summary>
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { None, A, D, F, Space, LeftArrow, RightArrow }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
        internal static void Press(string id) { if (held.Add(id)) down.Add(id); }
        internal static void Release(string id) => held.Remove(id);
        internal static void EndFrame() => down.Clear();
        internal static void Clear() { held.Clear(); EndFrame(); }
        internal static bool Held(string id) => held.Contains(id);
        internal static bool Down(string id) => down.Contains(id);
        public static bool GetKey(KeyCode key) => Held(key.ToString());
        public static bool GetKeyDown(KeyCode key) => Down(key.ToString());
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        /// <summary>The environment variable PERSISTENT_DATA_PATH, else a folder under the temp folder.</summary>
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "game-persistent-data");
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Reads a text file that the game ships in its Resources folder beside the program.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
            // Any type but TextAsset gives null here, while Unity's Resources.Load also loads
            // sprites, audio clips, prefabs and other asset types.
            if (files.Length == 0 || typeof(T) != typeof(TextAsset)) return null;
            return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(files[0]) } as T;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 16f / 9f;
        public Color backgroundColor;
        /// <summary>The enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                    foreach (Camera c in g.GetComponents<Camera>()) if (c.enabled) return c;
                return null;
            }
        }
        internal bool Sees(Renderer r)
        {
            Vector3 d = r.transform.position - transform.position, e = r.bounds.extents;
            return Math.Abs(d.x) <= orthographicSize * aspect + e.x && Math.Abs(d.y) <= orthographicSize + e.y;
        }
    }

    /// <summary>Blank placeholder art: a sprite has a name and a size only.</summary>
    public class Sprite : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
        public static readonly Sprite Blank = new Sprite { name = "Blank" };
    }

    public class Renderer : Behaviour
    {
        public int sortingOrder;
        /// <summary>
        /// A plain Renderer has zero size here, while Unity's renderer bounds enclose what it
        /// draws.
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite = Sprite.Blank;
        public Vector2 size = new Vector2(1, 1);
        public override Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    /// <summary>SetTrigger makes that state the current one.</summary>
    public class Animator : Behaviour
    {
        string state = "";
        public void SetTrigger(string name) => state = name;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool paused;
        public bool isPlaying { get; private set; }
        /// <summary>Every clip that this source has started, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        /// <summary>
        /// isPlaying stays true until Stop or Pause, because no clip ever ends here; in Unity it
        /// turns false once a non-looping clip finishes.
        /// </summary>
        public void Play() { isPlaying = true; paused = false; played.Add(clip); }
        public void PlayOneShot(AudioClip oneShot) => played.Add(oneShot);
        public void Stop() { isPlaying = false; paused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    [Flags] public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4 }
    public enum ForceMode2D { Force, Impulse }

    /// <summary>Holds its settings and velocity; nothing is simulated.</summary>
    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public Vector2 velocity;
        public float mass = 1f, drag, angularDrag, gravityScale = 1f;
        public RigidbodyConstraints2D constraints;
        public bool simulated = true;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        /// <summary>
        /// Velocity changes at once here, and Force mode uses the frame's deltaTime; Unity applies
        /// the force at its next physics step, using the fixed time step.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger, usedByComposite;
        public Vector2 offset;
        /// <summary>
        /// Circle and polygon colliders have zero size here, while Unity's collider bounds enclose
        /// the shape.
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform.position + Vector3.Scale(offset, transform.lossyScale), Vector3.zero);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public override Bounds bounds
        {
            get { Vector3 s = transform.lossyScale; return new Bounds(base.bounds.center, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0)); }
        }
    }

    public class CircleCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }

    public struct ContactPoint2D { public Vector2 normal; }

    public class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
        public ContactPoint2D[] contacts;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Raised when a scene is loaded; the host builds that scene's objects here.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        internal static void RaiseLoaded(string name) => sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
        internal static void ClearHandlers() => sceneLoaded = null;
        /// <summary>At the end of a running frame, at once otherwise.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1f;
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        /// <summary>
        /// Does nothing here; Unity resizes the RectTransform to the sprite's native pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine
{
    public class RectTransform : Component
    {
        public Rect rect;
        public Vector3 localScale { get => transform.localScale; set => transform.localScale = value; }
    }
}
