// Stand-in for the Unity engine: time, input, screen, camera, scenes, preferences, logging, and the
// rendering and audio components, which draw nothing and play no sound.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>One pointer, read as the left mouse button and, while it is down, as one touch.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; private set; }
        static bool held, pressed, lifted;
        static TouchPhase? phase;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

        /// <summary>
        /// Only the left button is read, and any other button number gives false, where Unity
        /// reports that button.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
        public static bool GetMouseButtonUp(int button) => button == 0 && lifted;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        /// <summary>
        /// The mouse is reported as a touch too, which Unity on a desktop does not do.
        /// </summary>
        public static Touch[] touches => phase is TouchPhase p ? new[] { new Touch { position = new Vector2(mousePosition.x, mousePosition.y), phase = p } } : new Touch[0];
        public static int touchCount => touches.Length;

        internal static void Press(Vector3 point)
        {
            mousePosition = point;
            held = pressed = true;
            phase = TouchPhase.Began;
        }

        internal static void Move(Vector3 point)
        {
            if (mousePosition == point)
                return;
            mousePosition = point;
            if (phase != TouchPhase.Began)
                phase = TouchPhase.Moved;
        }

        internal static void Lift()
        {
            held = false;
            lifted = true;
            phase = TouchPhase.Ended;
        }

        internal static void KeyDown(KeyCode key) => keysDown.Add(key);
        internal static void KeyUp(KeyCode key) => keysUp.Add(key);

        internal static void EndFrame()
        {
            pressed = lifted = false;
            keysDown.Clear();
            keysUp.Clear();
            phase = phase == TouchPhase.Ended || phase is null ? null : TouchPhase.Stationary;
        }

        internal static void Release()
        {
            held = false;
            phase = null;
            EndFrame();
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>Orthographic, looking straight down -Y: screen x is world x, screen y is world z.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// Takes the first enabled camera on an active object, where Unity picks a camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c is object && c.enabled);

        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) * UnitsPerPixel, eye.y - position.z, eye.z + (position.y - Screen.height / 2f) * UnitsPerPixel);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var eye = transform.position;
            return new Vector3((position.x - eye.x) / UnitsPerPixel + Screen.width / 2f, (position.z - eye.z) / UnitsPerPixel + Screen.height / 2f, eye.y - position.y);
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, -1, 0));
    }

    public static class Application
    {
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(SceneManagement.SceneManager.buildList[index]);
        public static void Quit() => Host.quit = true;
    }

    /// <summary>Kept in memory for the run, and in a file as well once the host names one.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => Set(key, value);
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static void SetFloat(string key, float value) => Set(key, value);
        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        /// <summary>Keeps the values in a file from now on, one "key, int or float, value" a line, tab-separated; reads it if it is there.</summary>
        internal static void KeepIn(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path))
                return;
            foreach (var fields in File.ReadAllLines(path).Select(line => line.Split('\t')))
                values[fields[0]] = fields[1] == "float" ? (object)float.Parse(fields[2], CultureInfo.InvariantCulture) : int.Parse(fields[2], CultureInfo.InvariantCulture);
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            Save();
        }

        static void Save()
        {
            if (file != null)
                File.WriteAllLines(file, values.Select(pair => pair.Key + "\t" + (pair.Value is float ? "float" : "int") + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing, where Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public class Texture2D : Object
    {
        /// <summary>
        /// The width and height are ignored and not kept, unlike Unity, whose texture reports them.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture2D mainTexture;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = new Vector2(1, 1);

        public Material() { }
        /// <summary>
        /// Copies only the name, colour and texture, so offset and scale start at their defaults;
        /// Unity's copy takes every property of the source.
        /// </summary>
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
        }

        /// <summary>
        /// The property name is ignored and the main texture's offset or scale is always set.
        /// </summary>
        public void SetTextureOffset(string name, Vector2 value) => mainTextureOffset = value;
        public void SetTextureScale(string name, Vector2 value) => mainTextureScale = value;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;

        /// <summary>Each copy gets its own material.</summary>
        internal override Component Clone()
        {
            var copy = (Renderer)base.Clone();
            if (material is object)
                copy.material = new Material(material);
            return copy;
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float playingUntil = -1;

        public bool isPlaying => Time.time < playingUntil;

        public void Play() => playingUntil = Time.time + (clip is object ? clip.length : 0);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }

        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
    }

    public static class SceneManager
    {
        internal static string[] buildList = new string[0];
        internal static Scene active;
        internal static string pending;

        /// <summary>Raised after a load has cleared the old scene, for the host to build the new one.</summary>
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            if (Array.IndexOf(buildList, sceneName) < 0)
                Debug.Log("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            else
                pending = sceneName;
        }

        internal static void LoadPending()
        {
            if (pending is null)
                return;
            Engine.Clear();
            active = new Scene(pending, Array.IndexOf(buildList, pending));
            pending = null;
            Time.timeSinceLevelLoad = 0;
            sceneLoaded?.Invoke(active);
        }
    }
}
