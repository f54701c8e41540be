/*
 * Sets up a clean run for each xunit test class that derives from GameTest. The constructor resets
 * the engine host, PlayerPrefs, the GameManager and XmlManager singletons and the recorded Java
 * calls, points saved files at a new temp folder and seeds the random generator; Dispose deletes
 * that folder. The static helpers find scene objects by name, load scenes and step frames, build
 * prefabs and scene objects whose fields are filled before Awake, fake smart-collider contacts and
 * count clones.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CreativeSpore.SmartColliders;
using EngineHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh run: no objects, saved data, run state or service calls.</summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Each test instance gets its own folder name, so files saved by one test cannot reach the
    /// next; Dispose deletes the folder recursively.
    /// </summary>
    readonly string save = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        // Clears the private static instance fields by reflection, so GameManager.Instance and
        // XmlManager.Instance are not carried over from an earlier test.
        foreach (Type t in new[] { typeof(GameManager), typeof(XmlManager) })
            t.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UnityToJava.Instance.calls.Clear();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", save);
        // The fixed seed 7 makes anything drawn from UnityEngine.Random repeat from run to run.
        UnityEngine.Random.InitState(7);
        Scenes.Register();
    }

    public void Dispose()
    {
        if (Directory.Exists(save)) Directory.Delete(save, true);
    }

    protected static GameManager Game => GameManager.Instance;
    protected static GameObject N(string name) => Scenes.Named[name];
    protected static T C<T>(string name) where T : class => N(name).GetComponent<T>();
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key, 0);
    protected static GameObject Player => N("Player");
    protected static SmartPlatformController Ctrl => C<SmartPlatformController>("Player");
    protected static bool Active(string name) => N(name).activeSelf;
    protected static bool Exists(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().Any(t => t.name == name);
    /// <summary>
    /// Calls LoadXml before every lookup, then indexes levelInfoDict by level name, so the value
    /// read is the one most recently written.
    /// </summary>
    protected static LevelInfo Level(string name) { XmlManager.Instance.LoadXml(); return XmlManager.Instance.levelInfoDict[name]; }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // LoadScene takes effect in the next frame, so one frame is stepped before the caller
        // looks at the new scene.
        Host.Frame();
    }

    /// <summary>Loads a level with the player standing on the ground.</summary>
    protected static void Play(string scene = "World1-1")
    {
        Load(scene);
        // Marks bottom skin ray contact 1 as touching; the tests that press jump depend on this
        // flag.
        Player.GetComponent<SmartPlatformCollider>().SkinBottomRayContacts[1] = true;
    }

    protected static void Big() { N("Player_Small").SetActive(false); N("Player_Big").SetActive(true); }

    protected static GameObject Prefab(string name, params Type[] types)
    {
        GameObject g = Host.Prefab(name);
        foreach (Type t in types) g.AddComponent(t);
        return g;
    }

    /// <summary>A scene object whose fields setup fills before its Awake, as a scene file does.</summary>
    protected static GameObject Spawn(string name, Vector3 position, Action<GameObject> setup, params Type[] types)
    {
        GameObject g = null;
        Host.Build(() =>
        {
            // Components are added in the order given and setup runs after all of them, so setup
            // can fetch and fill any of them.
            g = Scenes.Make(name);
            g.transform.position = position;
            foreach (Type t in types) g.AddComponent(t);
            setup?.Invoke(g);
        });
        return g;
    }

    /// <summary>The smart collider's contact: other touches target with the given normal.</summary>
    protected static void Touch(GameObject target, GameObject other, float nx, float ny) =>
        target.SendMessage("OnSmartCollisionStay2D", new SmartCollision2D { collider = other.GetComponent<Collider2D>(), gameObject = other, contacts = new[] { new ContactPoint2D { normal = new Vector2(nx, ny) } } });

    /// <summary>
    /// Instantiate names each copy with the suffix "(Clone)", and FindObjectsOfType skips inactive
    /// objects, so hidden clones are not counted.
    /// </summary>
    protected static int Clones(string prefab) => UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == prefab + "(Clone)");
    protected static Color Colour(string name) => C<Image>(name).color;
}
