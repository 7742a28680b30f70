// Stand-in for the Unity engine: time, random numbers, logging, saved preferences, input,
// screen and camera, application paths, local file reading and immediate-mode GUI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second here, unlike Unity, where it is the measured length of
        /// the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static float time => (float)Engine.Now;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        /// <summary>Integer range: max excluded.</summary>
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        /// <summary>Float range: max included.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;
        public static float value => (float)(rng.Next(0, 1 << 24) / (double)((1 << 24) - 1));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>Preferences kept in a JSON file, so a run can be continued after a restart.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store = new Store();
        static string path;

        /// <summary>Host side: where the preferences live; reads what is there.</summary>
        public static string FilePath
        {
            get => path;
            set
            {
                path = value;
                store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
            }
        }

        /// <summary>
        /// Every Set calls this, so the JSON file is rewritten at once whenever FilePath is set,
        /// unlike Unity, which writes preferences to disk on quit or on PlayerPrefs.Save.
        /// </summary>
        static void Save()
        {
            if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(store));
        }

        public static int GetInt(string key, int defaultValue = 0) => store.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => store.floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => store.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) { store.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { store.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { store.strings[key] = value; Save(); }
    }

    public static class Input
    {
        static Vector3? pending;
        static bool down;
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 ever reports a press here, unlike Unity, which also reports buttons 1 and
        /// 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;

        /// <summary>Host side: the mouse goes down at this screen point during the next frame.</summary>
        public static void Click(Vector3 screenPoint) => pending = screenPoint;

        internal static void BeginFrame()
        {
            if (pending == null) return;
            mousePosition = pending.Value;
            down = true;
            pending = null;
        }
        internal static void EndFrame() => down = false;
        internal static void Reset() { pending = null; down = false; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920, unlike Unity, which reports the real screen or window size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    /// <summary>Orthographic camera: world units map to pixels around its position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>
        /// The result's z is always 0 and rotation is ignored, whereas Unity's z is the distance in
        /// world units from the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float ppu = Screen.height / (2f * orthographicSize);
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * ppu + Screen.width / 2f, (p.y - c.y) * ppu + Screen.height / 2f, 0f);
        }
    }

    public static class Canvas
    {
        /// <summary>
        /// Does nothing here; Unity rebuilds the layout of every canvas.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>Host side: the folders the project ships.</summary>
        public static string dataPath { get; set; } = ".";
        public static string streamingAssetsPath { get; set; } = "StreamingAssets";
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static void Quit() => Engine.QuitRequested = true;
        public static void LoadLevel(string name) => Engine.RequestScene(name);
    }

    /// <summary>Reads a local file, by plain path or file:// URL.</summary>
    public class WWW
    {
        public string text { get; }
        public bool isDone => true;
        /// <summary>
        /// Reads the file at once, so isDone is always true, unlike Unity's WWW, which loads
        /// asynchronously.
        /// </summary>
        public WWW(string url)
        {
            string p = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
            text = File.ReadAllText(p);
        }
    }

    public sealed class GUILayoutOption { }

    /// <summary>Records what OnGUI shows each frame; the host types into the n-th text field and
    /// clicks a button by its label.</summary>
    public static class GUILayout
    {
        static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
        static string clicked;
        static int field;
        public static List<string> Shown { get; private set; } = new List<string>();
        static List<string> building = new List<string>();

        public static void Type(int n, string text) => typed[n] = text;
        public static void Click(string label) => clicked = label;

        internal static void BeginFrame() { field = 0; building = new List<string>(); }
        internal static void EndFrame()
        {
            if (building.Count > 0) { Shown = building; clicked = null; }
        }

        public static GUILayoutOption Height(float h) => new GUILayoutOption();
        public static void Label(string text, params GUILayoutOption[] options) => building.Add(text);

        public static string TextField(string text, params GUILayoutOption[] options)
        {
            int n = field++;
            if (typed.Remove(n, out var t)) text = t;
            building.Add("[" + text + "]");
            return text;
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            building.Add("<" + text + ">");
            return clicked == text;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
    }
}
