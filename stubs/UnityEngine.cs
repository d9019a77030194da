// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement, UnityEngine.Events): a plain
// object model that runs the game's scripts as the engine does: the lifecycle messages, frames,
// coroutines, scene loads and saved PlayerPrefs. Nothing is drawn or heard; sounds, ads, opened
// addresses and the movie are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        /// <summary>
        /// This Destroy accepts only a GameObject and throws an InvalidCastException for a
        /// component, where Unity removes just that component. It also disables the object at once
        /// and sends no OnDestroy, where Unity destroys after the current Update loop and calls
        /// OnDestroy.
        /// </summary>
        public static void Destroy(Object o)
        {
            GameObject gameObject = (GameObject)o;
            gameObject.SetActive(false);
            gameObject.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; }
        public bool activeInHierarchy { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// A component added here gets no Awake or OnEnable, even on an active object, where
        /// Unity's AddComponent calls both at once; only Activate sends them.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// A root wakes at once, but not while its scene is being built; a child wakes with an
        /// active parent.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Transform parent = transform.parent;
            if (!value)
            {
                Deactivate();
            }
            else if (parent == null ? !SceneManager.building : parent.gameObject.activeInHierarchy)
            {
                Activate();
            }
        }

        internal void Activate()
        {
            if (activeInHierarchy || !activeSelf || destroyed)
            {
                return;
            }
            activeInHierarchy = true;
            foreach (Component component in components.ToArray())
            {
                if (!component.awake)
                {
                    component.awake = true;
                    Engine.Send(component, "Awake");
                }
                Engine.Send(component, "OnEnable");
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Activate();
            }
        }

        internal void Deactivate()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            activeInHierarchy = false;
            foreach (Component component in components.ToArray())
            {
                Engine.Send(component, "OnDisable");
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null)
                {
                    behaviour.routines.Clear();
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Deactivate();
            }
        }

        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                Engine.Send(component, methodName);
            }
        }
    }

    public class Component : Object
    {
        internal bool awake, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T component = t.gameObject.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            return default(T);
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal class Routine
        {
            public IEnumerator steps;
            public float wait;
        }

        internal readonly List<Routine> routines = new List<Routine>();

        /// <summary>
        /// Runs to the first yield at once; then a WaitForSeconds waits scaled time, anything else
        /// a frame.
        /// </summary>
        public void StartCoroutine(IEnumerator steps)
        {
            Routine routine = new Routine { steps = steps };
            if (Step(routine))
            {
                routines.Add(routine);
            }
        }

        static bool Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                return false;
            }
            WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
            routine.wait = wait == null ? 0 : wait.seconds;
            return true;
        }

        internal void Resume()
        {
            foreach (Routine routine in routines.ToArray())
            {
                routine.wait -= Time.deltaTime;
                if (routine.wait <= 0 && routines.Contains(routine) && !Step(routine))
                {
                    routines.Remove(routine);
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The player loop: the loaded scene's objects, and Run, which plays game time in frames.
    /// </summary>
    public static class Engine
    {
        public const float frameTime = 1f / 30f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Runs at least one frame.
        /// </summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / frameTime));
            for (int i = 0; i < frames; i++)
            {
                Time.deltaTime = frameTime * Time.timeScale;
                Each(c => { if (!c.started) { c.started = true; Send(c, "Start"); } });
                Each(c => Send(c, "Update"));
                Each(c => (c as MonoBehaviour)?.Resume());
                // OnGUI runs once a frame here, where Unity may call it several times for its GUI
                // events; this loop never sends FixedUpdate or LateUpdate, which Unity also sends.
                Each(c => Send(c, "OnGUI"));
                SceneManager.EndOfFrame();
            }
        }

        static void Each(Action<Component> call)
        {
            foreach (Component component in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>()).ToList())
            {
                if (component.gameObject.activeInHierarchy)
                {
                    call(component);
                }
            }
        }

        /// <summary>
        /// Calls the message on the component when its script has a method of that name.
        /// </summary>
        internal static void Send(Component component, string message)
        {
            MethodInfo method;
            if (!methods.TryGetValue((component.GetType(), message), out method))
            {
                method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(component.GetType(), message)] = method;
            }
            if (method != null)
            {
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f, deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
        }

        public static void OpenURL(string url)
        {
            // Opens nothing and prints the address, where Unity opens it in the browser.
            Debug.Log("open " + url);
        }
    }

    /// <summary>
    /// Kept in PlayerPrefs.txt in the working directory, a key=value line each.
    /// </summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs()
        {
            if (prefs == null)
            {
                prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
            }
            return prefs;
        }

        static void Set(string key, object value)
        {
            Prefs()[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
            // Every set rewrites the whole file at once, where Unity writes prefs to disk on quit
            // or PlayerPrefs.Save; the file outlives the run, so saved values carry into the next
            // one.
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }

        static string Get(string key)
        {
            string value;
            return Prefs().TryGetValue(key, out value) ? value : null;
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value = Get(key);
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string value = Get(key);
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void DeleteAll()
        {
            Prefs().Clear();
            File.Delete(file);
        }
    }

    public static class Mathf
    {
        public static float Clamp01(float value)
        {
            return Math.Clamp(value, 0f, 1f);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float min, float max)
        {
            // The result is always below max, where Unity's float Range can also return max.
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here; Unity reports the real screen size.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color black = new Color(0, 0, 0, 1);

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public enum FullScreenMovieControlMode { CancelOnInput }

    /// <summary>
    /// The device's movie player: it prints the file and returns as when the movie has ended.
    /// </summary>
    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Debug.Log("movie " + path + " played to its end");
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
    }

    /// <summary>
    /// Its positions and rotations are plain values: the hierarchy does not move them.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position, eulerAngles, localPosition;
        public Quaternion localRotation;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            // Unity's SetParent also removes the transform from its old parent and accepts null to
            // make a root; here the old parent keeps it among its children, and null throws.
            parent = newParent;
            newParent.children.Add(this);
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
    }

    public class WheelCollider : Collider
    {
        public float brakeTorque;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Plays nothing: each start, and each pause, stop or volume or pitch change of a playing
    /// source, is printed with the name of its object.
    /// </summary>
    public class AudioSource : Behaviour
    {
        float currentVolume = 1f, currentPitch = 1f;
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public float volume
        {
            get { return currentVolume; }
            set { if (isPlaying && value != currentVolume) Say("volume " + Format(value)); currentVolume = value; }
        }

        public float pitch
        {
            get { return currentPitch; }
            set { if (isPlaying && value != currentPitch) Say("pitch " + Format(value)); currentPitch = value; }
        }

        public void Play()
        {
            // isPlaying stays true until Pause or Stop, since no clip ends here; in Unity a source
            // that isn't looping stops by itself when its clip ends.
            isPlaying = true;
            Say("plays at volume " + Format(currentVolume) + ", pitch " + Format(currentPitch));
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            Say("plays once at volume " + Format(currentVolume * volumeScale) + ", pitch " + Format(currentPitch));
        }

        public void Pause()
        {
            Stop("paused");
        }

        public void Stop()
        {
            Stop("stopped");
        }

        void Stop(string how)
        {
            if (isPlaying)
            {
                Say(how);
            }
            isPlaying = false;
        }

        void Say(string what)
        {
            Debug.Log("sound " + gameObject.name + " " + what);
        }

        static string Format(float value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Plays nothing: CrossFade sends the events of the named clip, as AddClip gave them, to its
    /// object at once.
    /// </summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, string[]> clips = new Dictionary<string, string[]>();

        public void AddClip(string clipName, params string[] events)
        {
            clips[clipName] = events;
        }

        public void CrossFade(string clipName)
        {
            foreach (string message in clips[clipName])
            {
                gameObject.SendMessage(message);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads at the end of the frame: every object of the old scene is disabled and dropped, the
    /// builder registered under the name makes the new scene, and its active roots wake in order.
    /// </summary>
    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static bool building;
        static string next;

        public static void LoadScene(string sceneName)
        {
            next = sceneName;
        }

        internal static void EndOfFrame()
        {
            if (next == null)
            {
                return;
            }
            string sceneName = next;
            next = null;
            Debug.Log("scene " + sceneName + " loads");
            foreach (GameObject o in Engine.objects)
            {
                o.Deactivate();
                o.destroyed = true;
            }
            Engine.objects.Clear();
            building = true;
            builders[sceneName]();
            building = false;
            foreach (GameObject o in Engine.objects.ToArray())
            {
                if (o.transform.parent == null)
                {
                    o.Activate();
                }
            }
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T>
    {
        Action<T> calls;

        public void AddListener(Action<T> call)
        {
            calls += call;
        }

        public void Invoke(T arg)
        {
            if (calls != null)
            {
                calls(arg);
            }
        }
    }
}
