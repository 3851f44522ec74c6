// Stand-in for the Unity engine, which can't run here: not Unity, only the members the game's
// scripts call (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement, UnityEngine.Assertions)
// and, in Engine, the host's side that the example and the tests drive. It runs the scripts'
// messages as Unity does; its screen is the console, one line whenever something a player would
// see or hear changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Quaternion { }

    public class Object
    {
        /// <summary>
        /// Unity copies the original's components, children and active state; this stub makes a new
        /// object that holds only a Transform, named with (Clone).
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Show(copy.name + " instantiated at " + position);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf { get { return active; } }

        public void SetActive(bool value)
        {
            if (active != value) Engine.Show(name + (value ? " shown" : " hidden"));
            active = value;
        }

        /// <summary>
        /// Awake and Start wait for the next Wake in Load or Step, whereas Unity runs Awake inside
        /// AddComponent on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
                if (component is T found) return found;
            return default(T);
        }

        /// <summary>Calls the method of that name on each of this object's components, as physics does.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A component without the method is skipped silently, whereas Unity's SendMessage by
            // default logs an error when no component has it.
            foreach (var component in components.ToArray()) Engine.Call(component, methodName, value);
        }

        public static GameObject Find(string name) { return Engine.objects.Find(o => o.active && o.name == name); }

        public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.Find(o => o.active && o.tag == tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class Collider : Component { }

    public class AudioSource : Component
    {
        float level = 1;
        public float volume { get { return level; } set { Engine.Set(ref level, value, gameObject.name + " volume"); } }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { StartCoroutine(Later(methodName, time)); }

        public void StartCoroutine(IEnumerator routine) { Engine.Run(routine); }

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        static float scale = 1;
        public static float timeScale { get { return scale; } set { Engine.Set(ref scale, value, "time scale"); } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Show("log: " + message); }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Engine.Show("open " + url); }
        /// <summary>
        /// Only sets the flag that ends the example's loop, whereas Unity closes the player.
        /// </summary>
        public static void Quit() { Engine.quitAsked = true; Engine.Show("quit"); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory for the life of the process, so values carry over between tests, whereas
        /// Unity stores them on disk.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            values.TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            if (GetInt(key) != value) Engine.Show("saved " + key + ": " + value);
            values[key] = value;
        }
    }

    /// <summary>
    /// The host's side: the scenes' builders, the frames, and the player's quit.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(IEnumerator routine, int frame, float until)> routines = new List<(IEnumerator, int, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        static bool building;
        static int frame;
        static float time;    // scaled seconds since the start

        public static bool quitAsked { get; internal set; }

        public static void AddScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Drops the loaded scene's objects, Invokes and coroutines and builds the named one.</summary>
        public static void Load(string name)
        {
            objects.Clear();
            routines.Clear();
            building = true;
            scenes[name]();
            building = false;
            Show("scene " + name + " loaded");
            Wake();
        }

        /// <summary>One frame: Awake and Start where due, Update, then due Invokes and coroutines, then a scene load asked for.</summary>
        public static void Step(float seconds)
        {
            frame++;
            time += seconds * Time.timeScale;
            Wake();
            foreach (var behaviour in Active())
                if (behaviour.started) Call(behaviour, "Update");
            foreach (var waiting in routines.ToArray())
                if (waiting.frame < frame && waiting.until <= time && routines.Remove(waiting)) Run(waiting.routine);
            if (pendingScene == null) return;
            var scene = pendingScene;
            pendingScene = null;
            Load(scene);
        }

        /// <summary>Awake, then Start, for each script on an active object that hasn't had them.</summary>
        static void Wake()
        {
            foreach (var behaviour in Active())
                if (!behaviour.awoken) { behaviour.awoken = true; Call(behaviour, "Awake"); }
            foreach (var behaviour in Active())
                if (behaviour.awoken && !behaviour.started) { behaviour.started = true; Call(behaviour, "Start"); }
        }

        static IEnumerable<MonoBehaviour> Active()
        {
            foreach (var gameObject in objects.ToArray())
                foreach (var component in gameObject.components.ToArray())
                    if (component is MonoBehaviour behaviour && gameObject.activeSelf) yield return behaviour;
        }

        /// <summary>Runs a coroutine up to its next yield, then keeps it until that wait is over.</summary>
        internal static void Run(IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Show(e.GetType().Name + ": " + e.Message);
                return;
            }
            var wait = routine.Current as WaitForSeconds;
            routines.Add((routine, frame, time + (wait == null ? 0 : wait.seconds)));
        }

        /// <summary>Calls a script's method by name, private ones too; what it throws is printed.</summary>
        internal static void Call(object target, string method, params object[] args)
        {
            var found = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found == null) return;
            try
            {
                found.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Show(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        internal static void Show(string line)
        {
            if (!building) Console.WriteLine(line);
        }

        internal static void Set<T>(ref T field, T value, string what)
        {
            if (!Equals(field, value)) Show(what + ": " + value);
            field = value;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string shown;
        public string text { get { return shown; } set { Engine.Set(ref shown, value, gameObject.name); } }
    }

    public class Slider : Component
    {
        /// <summary>
        /// A plain field, whereas Unity's Slider clamps the value to its range and raises
        /// onValueChanged.
        /// </summary>
        public float value;
    }

    public class Image : Component
    {
        float fill = 1;
        public float fillAmount { get { return fill; } set { Engine.Set(ref fill, value, gameObject.name + " fill"); } }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert { }
}
