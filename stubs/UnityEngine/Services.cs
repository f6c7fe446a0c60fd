// Stand-in for Unity's static services (outside code: the Unity engine): Screen, Input, Time, Application,
// Resources (PNG files in a folder), PlayerPrefs (a file under persistentDataPath), Debug, LayerMask,
// Random and SystemInfo. The host sets what a device would report.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Holds device values in settable static properties and advances time in fixed 1/30-second
    /// frames. Mouse input comes from the first touch, and Resources and PlayerPrefs are read from
    /// files and cached after first use.
    /// </summary>
    public enum RuntimePlatform { WindowsEditor, Android }

    public enum SystemLanguage
    {
        Chinese, Dutch, English, French, German, Italian, Portuguese, Russian, Spanish, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public int fingerId { get; set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 420;
    }

    public static class Input
    {
        private static Touch[] touches = new Touch[0];
        private static Vector3 mouse;

        public static void SetTouches(params Touch[] current)
        {
            touches = current;
            if (current.Length > 0) mouse = current[0].position;
        }

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static Vector3 mousePosition { get { return mouse; } }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && touches.Length > 0 && touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && touches.Length > 0 && touches[0].phase == TouchPhase.Began;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && touches.Length > 0 && touches[0].phase == TouchPhase.Ended;
        }
    }

    public static class Time
    {
        public const float Step = 1f / 30f;

        public static int frameCount { get; private set; }
        public static float time { get { return frameCount * Step; } }
        public static float deltaTime { get { return Step; } }
        /// <summary>
        /// Real time is not measured in this stub: it equals the frame-based time, while Unity
        /// reports wall-clock seconds since startup.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }

        internal static void Reset() { frameCount = 0; }
        internal static void Advance() { frameCount++; }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string persistentDataPath { get; set; } = Path.GetFullPath("userdata");
        public static string identifier { get; set; } = "com.coloringbook.app";
        public static string productName { get; set; } = "Coloring Book";
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
        private static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        public static string Folder { get; set; } = Path.GetFullPath("Resources");

        private static Texture2D LoadTexture(string file)
        {
            Texture2D tex;
            if (!textures.TryGetValue(file, out tex))
            {
                tex = new Texture2D(1, 1);
                tex.LoadImage(File.ReadAllBytes(file));
                tex.name = Path.GetFileNameWithoutExtension(file);
                textures[file] = tex;
            }
            return tex;
        }

        private static Sprite LoadSprite(string file)
        {
            Sprite sprite;
            if (!sprites.TryGetValue(file, out sprite))
            {
                Texture2D tex = LoadTexture(file);
                sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                sprite.name = tex.name;
                sprites[file] = sprite;
            }
            return sprite;
        }

        public static Object Load(string path) { return Load<Texture2D>(path); }

        public static T Load<T>(string path) where T : Object
        {
            // Only PNG files are looked up, so other asset types are never found here; Unity loads
            // any asset type from Resources folders.
            string file = Path.Combine(Folder, path + ".png");
            if (!File.Exists(file)) return null;
            return typeof(T) == typeof(Sprite) ? LoadSprite(file) as T : LoadTexture(file) as T;
        }

        // A sprite folder gives each image twice: the Sprite first, then its Texture2D.
        public static Object[] LoadAll(string path)
        {
            List<Object> all = new List<Object>();
            foreach (string file in Files(path))
            {
                all.Add(LoadSprite(file));
                all.Add(LoadTexture(file));
            }
            return all.ToArray();
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return LoadAll(path).OfType<T>().ToArray();
        }

        private static IEnumerable<string> Files(string path)
        {
            string dir = Path.Combine(Folder, path);
            if (!Directory.Exists(dir)) return new string[0];
            return Directory.GetFiles(dir, "*.png").OrderBy(f => f, StringComparer.Ordinal);
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string loadedFrom;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Reload() { values = null; }

        private static Dictionary<string, string> Values()
        {
            if (values == null || loadedFrom != FilePath)
            {
                values = new Dictionary<string, string>();
                loadedFrom = FilePath;
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                }
            }
            return values;
        }

        private static void Set(string key, string value)
        {
            Values()[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            // Every set rewrites the whole file at once in this stub; Unity keeps changes in
            // memory until PlayerPrefs.Save or a normal quit.
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetInt(string key, int value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

        public static float GetFloat(string key)
        {
            string v;
            float f;
            return Values().TryGetValue(key, out v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) ? f : 0f;
        }

        public static int GetInt(string key)
        {
            string v;
            int i;
            return Values().TryGetValue(key, out v) && int.TryParse(v, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out i) ? i : 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "UI": return 5;
                case "CreatedColoringPage": return 8;
                default: return -1;
            }
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        /// <summary>
        /// Returns values from 0 up to but not including 1 in this stub; Unity's Random.value can
        /// also return 1.
        /// </summary>
        public static float value { get { return (float)random.NextDouble(); } }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Always reports the same fixed text in this stub, not the running system as Unity does.
        /// </summary>
        public static string operatingSystem { get { return "Android OS 13 / API-33"; } }
    }
}
