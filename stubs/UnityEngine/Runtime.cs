// Stand-in for the Unity engine (not Unity's code): time, input, screen, saved settings, paths and
// logging, written from the game's callers. Input has one finger, which the host presses, drags and lifts.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static float s_time;
        static float s_realtime;

        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get { return s_time; } }
        /// <summary>
        /// Real time moves only by the steps passed to Advance, not by the wall clock as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return s_realtime; } }
        /// <summary>
        /// This is never reset, since LoadLevel loads nothing, so it always equals time; Unity
        /// restarts it at each level load.
        /// </summary>
        public static float timeSinceLevelLoad { get { return s_time; } }
        public static int frameCount { get { return EngineLoop.frameCount; } }

        internal static void Advance(float step)
        {
            deltaTime = step * timeScale;
            s_time += deltaTime;
            s_realtime += step;
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception e)
        {
            Console.WriteLine("Exception: " + e);
        }

        public static void Break()
        {
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        T = 116
    }

    // One finger, which the host puts down, moves and lifts (the mouse's first button): a button is down or up
    // in the frame after the finger went down or up.
    public static class Input
    {
        static Vector3 s_mouse;
        static bool s_held;
        static int s_downFrame = -1;
        static int s_upFrame = -1;

        public static void FingerDown(Vector3 screenPos)
        {
            s_mouse = screenPos;
            s_held = true;
            s_downFrame = EngineLoop.frameCount + 1;
        }

        public static void FingerMove(Vector3 screenPos)
        {
            s_mouse = screenPos;
        }

        public static void FingerUp()
        {
            s_held = false;
            s_upFrame = EngineLoop.frameCount + 1;
        }

        public static Vector3 mousePosition { get { return s_mouse; } }
        /// <summary>
        /// Touches are always empty and touchCount is always 0, so GetTouch throws for any index;
        /// Unity reports the screen's touches.
        /// </summary>
        public static Touch[] touches { get { return new Touch[0]; } }
        public static int touchCount { get { return 0; } }
        public static bool multiTouchEnabled;

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        /// <summary>
        /// Keys are never down and GetAxis always gives 0 in this stub, unlike Unity, which reads
        /// the keyboard and the input axes.
        /// </summary>
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return button == 0 && s_held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_downFrame == EngineLoop.frameCount; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_upFrame == EngineLoop.frameCount; }
        public static float GetAxis(string axis) { return 0f; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 960 by 640 and SetResolution changes nothing, unlike Unity.
        /// </summary>
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
        public static int sleepTimeout;
        public static bool fullScreen;

        public static void SetResolution(int w, int h, bool full)
        {
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        static string s_project;

        // The project's own folder: the nearest folder above the run directory (or this assembly)
        // that holds src/Assets.
        static string Project
        {
            get
            {
                if (s_project != null)
                    return s_project;
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                {
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "src", "Assets")))
                            return s_project = d.FullName;
                }
                return s_project = Directory.GetCurrentDirectory();
            }
        }

        public static string dataPath { get { return Path.Combine(Project, "src", "Assets").Replace('\\', '/'); } }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("GAME_PERSISTENT_PATH");
                if (string.IsNullOrEmpty(p))
                    p = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
                Directory.CreateDirectory(p);
                return p.Replace('\\', '/');
            }
        }

        /// <summary>
        /// This is the same folder as persistentDataPath, whereas Unity gives a separate cache
        /// folder.
        /// </summary>
        public static string temporaryCachePath { get { return persistentDataPath; } }
        /// <summary>
        /// Platform and reachability are fixed values here, not read from the device as in Unity.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool runInBackground;
        public static int targetFrameRate;
        public static bool quitRequested { get; private set; }

        /// <summary>
        /// Quit only sets quitRequested for the host to read, whereas Unity ends the player.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
        }

        /// <summary>
        /// The URL is only logged, not opened as Unity does.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        /// <summary>
        /// Only the level's name is logged, whereas Unity loads the level.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Debug.Log("LoadLevel " + name);
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
        public static string deviceModel { get { return "host"; } }
    }

    public enum FullScreenMovieControlMode
    {
        Full,
        Minimal,
        CancelOnInput,
        Hidden
    }

    // A phone's movie player: there is no screen, so a movie ends at once.
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode mode)
        {
            Debug.Log("movie " + path);
            return true;
        }
    }

    // Saved settings, kept in a file under the persistent data folder.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values != null)
                    return s_values;
                s_values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0)
                            s_values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return s_values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

        static string Unescape(string s)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
                }
                else
                    sb.Append(s[i]);
            }
            return sb.ToString();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Values)
                lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
            File.WriteAllLines(FilePath, lines);
        }

        // Drops what is held in memory, so that the next read comes from the file.
        public static void Reload()
        {
            s_values = null;
        }

        /// <summary>
        /// Every change is written to the file at once, whereas Unity writes PlayerPrefs to disk
        /// only on Save or on quit.
        /// </summary>
        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            string v;
            int i;
            return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }

        public static float GetFloat(string key, float defaultValue)
        {
            string v;
            float f;
            return Values.TryGetValue(key, out v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) ? f : defaultValue;
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
                Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    // Immediate-mode GUI: nothing is drawn and no button is pressed.
    public static class GUI
    {
        public static Color color = Color.white;

        public static bool Button(Rect position, string text) { return false; }
        public static string TextField(Rect position, string text) { return text; }
        public static void Label(Rect position, string text) { }
    }
}
