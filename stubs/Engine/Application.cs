// Stand-in for the Unity engine's Application, Time, Debug, Random, SystemInfo, Input, PlayerPrefs and Resources.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Application
    {
        static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<string, AsyncOperation>> pending = new List<KeyValuePair<string, AsyncOperation>>();

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static int targetFrameRate { get; set; }

        public static string loadedLevelName { get; private set; }

        public static bool quitRequested { get; private set; }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    // Unity picks this folder for each platform; this stub takes the
                    // GAME_DATA_PATH environment variable, or otherwise a folder under the local
                    // application data folder, and creates the folder on every read.
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BaseballGame");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// The scene files are engine assets: the game registers, per scene, the code that builds
        /// the objects that scene holds.
        /// </summary>
        public static void RegisterLevel(string name, Action build)
        {
            levels[name] = build;
        }

        /// <summary>
        /// At the end of the frame, destroys what is not kept and builds the named scene.
        /// </summary>
        public static void LoadLevel(string name)
        {
            pending.Add(new KeyValuePair<string, AsyncOperation>(name, null));
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation();
            pending.Add(new KeyValuePair<string, AsyncOperation>(name, operation));
            return operation;
        }

        public static void Quit()
        {
            // Unity ends the player on Quit; this stub only raises quitRequested and leaves
            // stopping to whatever runs the frames.
            quitRequested = true;
        }

        internal static void LoadPendingLevels()
        {
            while (pending.Count > 0)
            {
                KeyValuePair<string, AsyncOperation> next = pending[0];
                pending.RemoveAt(0);
                Action build;
                if (!levels.TryGetValue(next.Key, out build))
                {
                    Debug.LogError("Level '" + next.Key + "' is not registered");
                    continue;
                }
                if (next.Value == null)
                {
                    PlayerLoop.ClearScene();
                    loadedLevelName = next.Key;
                }
                build();
                if (next.Value != null)
                {
                    next.Value.isDone = true;
                }
            }
        }

        internal static void ResetLevels()
        {
            pending.Clear();
            loadedLevelName = null;
            quitRequested = false;
        }

        internal static void Log(string condition, LogType type)
        {
            LogCallback callback = logMessageReceived;
            if (callback != null)
            {
                // Unity hands handlers a stack trace here; this stub always passes an empty
                // string.
                callback(condition, string.Empty, type);
            }
        }
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        public const float FixedStep = 1f / 60f;

        public static float timeScale { get; set; } = 1f;

        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static int frameCount { get; private set; }

        public static float realtimeSinceStartup
        {
            get { return (float)clock.Elapsed.TotalSeconds; }
        }

        internal static void Advance()
        {
            frameCount++;
            // Unity measures each frame's real duration; this stub makes every frame exactly 1/60
            // of a second times timeScale, so game time does not follow the wall clock.
            deltaTime = FixedStep * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = 0f;
            deltaTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Unity only lets this flag be read and sets it from the build; this stub lets any code
        /// set it.
        /// </summary>
        public static bool isDebugBuild { get; set; } = true;

        public static void Log(object message)
        {
            Write(message, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Write(exception, LogType.Exception);
        }

        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            (type == LogType.Log ? Console.Out : Console.Error).WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.Log(text, type);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            // Unity uses its own generator, so a given seed here gives the System.Random sequence,
            // not the numbers Unity gives for that seed.
            generator = new System.Random(seed);
        }

        /// <summary>
        /// A whole number from min up to, but not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        /// <summary>
        /// A number from min to max, both included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }

        public static float value
        {
            get { return (float)generator.NextDouble(); }
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This machine's id: made once and kept in the user's data folder.
        /// </summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                // Unity reads this id from the device; this stub makes a random id once and stores
                // it in a file in the data folder, so deleting that file or changing the folder
                // gives a new id.
                string path = Path.Combine(Application.persistentDataPath, "DeviceId.txt");
                if (!File.Exists(path))
                {
                    File.WriteAllText(path, Guid.NewGuid().ToString("N"));
                }
                return File.ReadAllText(path).Trim();
            }
        }
    }

    /// <summary>
    /// Taps come from the host: PressMouseButton puts a button down for the next frame only.
    /// </summary>
    public static class Input
    {
        static HashSet<int> buttonsDown = new HashSet<int>();
        static HashSet<int> buttonsPressed = new HashSet<int>();

        public static bool multiTouchEnabled { get; set; }

        /// <summary>
        /// True during the frame the button went down.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return buttonsDown.Contains(button);
        }

        public static void PressMouseButton(int button)
        {
            buttonsPressed.Add(button);
        }

        /// <summary>
        /// At the start of a frame: the buttons pressed since the last frame are down for this one.
        /// </summary>
        internal static void NextFrame()
        {
            buttonsDown = buttonsPressed;
            buttonsPressed = new HashSet<int>();
        }
    }

    /// <summary>
    /// Values in memory, saved to a file in the user's data folder.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                            {
                                values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                            }
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string text;
            int value;
            // Unity keeps a type with each key and gives the default when GetInt meets a string
            // key; this stub stores everything as text, so a string key holding digits is parsed
            // and returned.
            return Values.TryGetValue(key, out text) && int.TryParse(text, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
            // Unity writes prefs to disk on Save or when the player quits; this stub rewrites the
            // whole file on every set or delete.
            Save();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string text;
            return Values.TryGetValue(key, out text) ? text : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(v => Uri.EscapeDataString(v.Key) + "\t" + Uri.EscapeDataString(v.Value)));
        }

        /// <summary>
        /// Forgets what is in memory, so the next read comes from the file again.
        /// </summary>
        public static void Reload()
        {
            values = null;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }

        public byte[] bytes { get; internal set; }
    }

    public class Texture : Object
    {
        public int width { get; set; }

        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public bool LoadImage(byte[] data)
        {
            // Unity decodes the image, resizes the texture and returns false for data it cannot
            // read; this stub decodes nothing, leaves the size unchanged and accepts any non-empty
            // array.
            return data != null && data.Length > 0;
        }
    }

    /// <summary>
    /// Reads the game's Resources folder beside the program: data files as TextAssets, and a blank
    /// placeholder for art, which is not shipped.
    /// </summary>
    public static class Resources
    {
        public static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            string directory = Path.Combine(Root, Path.GetDirectoryName(path) ?? string.Empty);
            string file = Directory.Exists(directory)
                ? Directory.GetFiles(directory, Path.GetFileName(path) + ".*").FirstOrDefault()
                : null;
            string name = Path.GetFileName(path);
            if (type == typeof(TextAsset) || (type == typeof(Object) && file != null))
            {
                if (file == null)
                {
                    return null;
                }
                byte[] bytes = File.ReadAllBytes(file);
                return new TextAsset { name = name, bytes = bytes, text = File.ReadAllText(file) };
            }
            if (typeof(Texture).IsAssignableFrom(type))
            {
                // Unity gives null when no asset exists at the path; this stub returns a blank 1×1
                // texture for any texture request, whether a file is found or not.
                return new Texture2D(1, 1) { name = name };
            }
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                return new GameObject(name, false);
            }
            return null;
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class SerializeField : Attribute
    {
    }
}
