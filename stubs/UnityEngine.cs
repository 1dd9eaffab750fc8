// Stand-in for the Unity engine (UnityEngine), not a rebuild: only the members that the game's
// scripts call, a plain frame loop that runs their life cycle as Unity orders it, and Host, through
// which the program that plays Unity's part builds scenes and hands in keys, taps and physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: scenes, the frame loop and the input that Unity would read
    /// from the device. Its state is static, so Reset starts over.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Every frame advances a fixed 1/32 s times timeScale, while Unity's frame times vary.
        /// </summary>
        public const float FrameTime = 1f / 32;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static List<Routine> routines = new List<Routine>();
        static List<Action> later = new List<Action>();
        internal static bool building;
        internal static long frame;
        internal static double clock;
        internal static KeyCode? key;
        internal static Vector2? tap;

        public static IEnumerable<GameObject> Objects => objects.ToArray();
        public static IDictionary<string, int> Prefs => PlayerPrefs.ints;

        public static void Reset()
        {
            foreach (var o in objects.ToArray()) Object.Destroy(o);
            kept.Clear();
            routines.Clear();
            later.Clear();
            PlayerPrefs.ints.Clear();
            RemoteSettings.Reset();
            AdNetwork.Reset();
            Time.timeScale = 1;
            key = null;
            tap = null;
        }

        /// <summary>Registers what SceneManager.LoadScene builds under that name.</summary>
        public static void Scene(string name, Action build) => scenes[name] = build;

        /// <summary>Runs frames for that much real time.</summary>
        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
        }

        public static void Press(KeyCode pressed)
        {
            key = pressed;
            Frame();
        }

        /// <summary>A touch at that screen point (y down from the top, as GUI counts it).</summary>
        public static void Tap(float x, float y)
        {
            tap = new Vector2(x, y);
            Frame();
        }

        /// <summary>Other's collider enters target's trigger.</summary>
        public static void Trigger(GameObject target, GameObject other)
        {
            var collider = other.GetComponent<Collider>() ?? other.AddComponent<Collider>();
            foreach (var b in target.Behaviours)
            {
                b.Call("OnTriggerEnter", collider);
                b.Call("OnTriggerStay", collider);
            }
        }

        public static void Remote(string key, string value) => RemoteSettings.Set(key, value);

        /// <summary>That ad network has no ad to load (none true) or has ads again.</summary>
        public static void NoAds(string network, bool none)
        {
            if (none) AdNetwork.none.Add(network);
            else AdNetwork.none.Remove(network);
        }

        internal static void Later(Action action) => later.Add(action);

        static IEnumerable<MonoBehaviour> Live() =>
            objects.ToArray().SelectMany(o => o.Behaviours).Where(b => b.enabled && !b.destroyed && b.gameObject.active);

        static void Frame()
        {
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            clock += Time.deltaTime;
            var due = later;
            later = new List<Action>();
            foreach (var action in due) action();
            foreach (var b in Live().Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in Live()) b.Call("Update");
            foreach (var r in routines.ToArray())
                if (r.owner.destroyed) routines.Remove(r);
                else if (frame >= r.frame && clock >= r.until && routines.Contains(r)) r.Step();
            foreach (var b in Live()) b.Call("OnGUI");
            key = null;
            tap = null;
        }

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal string invoke;
            internal long frame;
            internal double until;

            /// <summary>Runs to the next yield, and waits a frame, or the scaled time asked for.</summary>
            internal void Step()
            {
                if (!body.MoveNext())
                {
                    routines.Remove(this);
                    return;
                }
                frame = Host.frame + 1;
                until = body.Current is WaitForSeconds wait ? clock + wait.seconds : 0;
            }

            internal void Start()
            {
                routines.Add(this);
                Step();
            }
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static T FindObjectOfType<T>() where T : Object =>
            Host.objects.Where(o => o.active).SelectMany(o => o.components).OfType<T>().FirstOrDefault(c => !c.destroyed);

        /// <summary>
        /// Only a GameObject is accepted here, and a component throws InvalidCastException. Unity
        /// also takes a component and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => Host.kept.Add((GameObject)target);

        /// <summary>
        /// Destroys at once and ignores anything but a GameObject. Unity defers destruction to the
        /// end of the frame and can destroy a single component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!(obj is GameObject o) || o.destroyed) return;
            if (o.active) foreach (var b in o.Behaviours) b.Sleep();
            foreach (var c in o.components) c.destroyed = true;
            o.destroyed = true;
            Host.objects.Remove(o);
        }

        // A destroyed object equals null, as in Unity.
        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        internal MonoBehaviour[] Behaviours => components.OfType<MonoBehaviour>().ToArray();

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.active && o.name == name);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>While a scene is being built, Awake waits until the scene is whole.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this, name = name };
            components.Add(c);
            if (active && !Host.building && c is MonoBehaviour b) b.Wake();
            return c;
        }

        public void SetActive(bool value)
        {
            if (value == active || destroyed) return;
            active = value;
            if (Host.building) return;
            foreach (var b in Behaviours)
                if (value) b.Wake();
                else b.Sleep();
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var b in Behaviours) received |= b.Call(methodName, value);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, on, started;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            new Host.Routine { owner = this, body = Repeat(methodName, time, repeatRate), invoke = methodName }.Start();

        public void CancelInvoke(string methodName) => Host.routines.RemoveAll(r => r.owner == this && r.invoke == methodName);

        public void StartCoroutine(IEnumerator routine) => new Host.Routine { owner = this, body = routine }.Start();

        public static void print(object message) => Debug.Log(message);

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            do
            {
                Call(methodName);
                yield return new WaitForSeconds(repeatRate);
            } while (repeatRate > 0);
        }

        internal void Wake()
        {
            if (!awake && !destroyed)
            {
                awake = true;
                Call("Awake");
            }
            if (gameObject.active && !destroyed && !on)
            {
                on = true;
                Call("OnEnable");
            }
        }

        internal void Sleep()
        {
            if (!on) return;
            on = false;
            Call("OnDisable");
        }

        /// <summary>Calls the script's method of that name, public or not, as Unity's messages do.</summary>
        internal bool Call(string methodName, object arg = null)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            var p = m.GetParameters();
            if (arg is string s && p.Length == 1 && p[0].ParameterType != typeof(string))
                arg = Convert.ChangeType(s, p[0].ParameterType, CultureInfo.InvariantCulture);
            m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, p.Length == 0 ? null : new[] { arg }, null);
            return true;
        }
    }

    public class Transform : Component
    {
        public Vector3 position, eulerAngles;

        /// <summary>
        /// Adds the angles and ignores relativeTo, while Unity rotates through quaternions in the
        /// space given.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo) => eulerAngles = eulerAngles + eulers;
    }

    public enum Space { World, Self }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() => "(" + x + ", " + y + ")";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    /// <summary>
    /// No physics runs, so nothing moves a Rigidbody.
    /// </summary>
    public class Rigidbody : Component { public bool isKinematic; }
    public class Collider : Component { }
    public class AudioListener : Behaviour { }
    public class Animator : Behaviour { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Prints the clip's name instead of playing it.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound " + clip.name);
    }

    public class HideInInspector : Attribute { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.key == key;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Holds ints in memory only, which Reset clears. Unity's PlayerPrefs persist between runs.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static void Quit() => Console.WriteLine("Application.Quit");
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);
    }

    /// <summary>
    /// Fixed at 1920 by 1080, unlike Unity, which reports the device's screen.
    /// </summary>
    public static class Screen
    {
        public static int width = 1920, height = 1080, sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Resources
    {
        /// <summary>Reads the file of that name, whatever its extension, from Resources/ beside the program.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            // The type argument is ignored, and any match comes back as a TextAsset. Unity loads
            // assets built into the player.
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture : Object { }

    public enum TextureFormat { Alpha8 }

    public class Texture2D : Texture
    {
        internal byte[] data;
        readonly int width, height;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }

        public Vector2 texelSize => new Vector2(1f / width, 1f / height);
        /// <summary>
        /// Returns the fetched bytes as they came, without PNG encoding as Unity does.
        /// </summary>
        public byte[] EncodeToPNG() => data;
    }

    /// <summary>Reads a file path from disk, or fetches an http URL, before the constructor returns.</summary>
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly byte[] bytes;
        public readonly string error;

        public WWW(string url)
        {
            try
            {
                bytes = url.StartsWith("http") ? http.GetByteArrayAsync(url).Result : File.ReadAllBytes(url);
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        /// <summary>
        /// Always true here, because the constructor blocks until the fetch ends. Unity's WWW loads
        /// in the background.
        /// </summary>
        public bool isDone => true;

        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(1, 1, TextureFormat.Alpha8, false);
                LoadImageIntoTexture(tex);
                return tex;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex) => tex.data = bytes;
    }

    public static class GUI
    {
        /// <summary>True when the host's pending tap lies inside the button, which then uses it up.</summary>
        public static bool Button(Rect position, Texture image)
        {
            if (!(Host.tap is Vector2 p) || p.x < position.x || p.y < position.y || p.x >= position.x + position.width || p.y >= position.y + position.height)
                return false;
            Host.tap = null;
            return true;
        }

        /// <summary>Nothing is drawn here.</summary>
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();
        public static event UpdatedEventHandler Updated;
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => int.TryParse(GetString(key), out var v) ? v : defaultValue;

        internal static void Set(string key, string value)
        {
            values[key] = value;
            Updated?.Invoke();
        }

        internal static void Reset()
        {
            values.Clear();
            Updated = null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public float fillAmount; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static string active;

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, builds the named scene, then wakes
        /// its active objects.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (sceneName == null || !Host.scenes.TryGetValue(sceneName, out var build))
            {
                Debug.Log("Scene '" + sceneName + "' couldn't be loaded");
                return;
            }
            foreach (var o in Host.objects.ToArray())
                if (!Host.kept.Contains(o)) Object.Destroy(o);
            active = sceneName;
            Console.WriteLine("Scene " + sceneName);
            int first = Host.objects.Count;
            Host.building = true;
            // Builds at once, within the call. Unity's LoadScene completes on the next frame.
            build();
            Host.building = false;
            foreach (var o in Host.objects.Skip(first).ToArray())
                foreach (var b in o.Behaviours)
                    if (o.active) b.Wake();
        }

        public static Scene GetActiveScene() => new Scene { name = active };
    }
}
