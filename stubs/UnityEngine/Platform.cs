// Stand-in for the Unity engine: Application, Debug, Input, Screen, SystemInfo, PlayerPrefs (a file in
// persistentDataPath), Resources (TextAssets from the game's Resources folder, registered prefabs, blank placeholders),
// TextAsset, Gizmos.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

    public static class Application
    {
        /// <summary>The environment variable that points persistentDataPath at a folder (default ./GameData).</summary>
        public const string DataPathVariable = "GAME_DATA_PATH";
        static string s_Persistent;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string condition, string stackTrace, LogType type) { logMessageReceived?.Invoke(condition, stackTrace, type); }

        /// <summary>
        /// Fixed values in this stub: platform is always WindowsPlayer and isPlaying always true,
        /// whereas Unity reports the platform actually running and false in edit mode.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Always "1.0" here; Unity returns the version set in the player settings.
        /// </summary>
        public static string version { get { return "1.0"; } }
        /// <summary>
        /// Always reports local network access here; Unity reports the device's actual connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static string persistentDataPath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable(DataPathVariable);
                string p = string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "GameData") : env;
                p = Path.GetFullPath(p);
                if (p != s_Persistent) { Directory.CreateDirectory(p); s_Persistent = p; }
                return p;
            }
        }
        /// <summary>
        /// Here dataPath is a Data folder inside persistentDataPath, while Unity's dataPath is the
        /// game's own data folder, separate from persistent storage.
        /// </summary>
        public static string dataPath { get { return Path.Combine(persistentDataPath, "Data"); } }
        [Obsolete("Use SceneManager.LoadScene")] public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        /// <summary>
        /// Unity loads the scene at this build index; this stub only logs an error and loads
        /// nothing.
        /// </summary>
        [Obsolete("Use SceneManager.LoadScene")] public static void LoadLevel(int index) { Debug.LogError("Scene " + index + " couldn't be loaded: scenes are loaded by name."); }
        /// <summary>
        /// Unity closes the application; this stub only sets Quitting and leaves it to the player
        /// loop to stop.
        /// </summary>
        public static void Quit() { Quitting = true; }
        /// <summary>Set by Quit(); the player stops when it sees it.</summary>
        public static bool Quitting;
        /// <summary>
        /// Unity opens the URL in the system's handler; this stub only logs it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogException(Exception exception)
        {
            Console.Out.WriteLine("[Exception] " + exception);
            Application.RaiseLog(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
        }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            string prefix = type == LogType.Log ? "" : "[" + type + "] ";
            Console.Out.WriteLine(prefix + text);
            Application.RaiseLog(text, "", type);
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279,
        PageUp = 280, PageDown = 281, F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public struct Touch
    {
        public Vector2 position { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>No device is attached: keys, mouse and touches read as not pressed unless the player injects them.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        static readonly List<Touch> s_Touches = new List<Touch>();
        static readonly bool[] s_Mouse = new bool[3], s_MouseDown = new bool[3], s_MouseUp = new bool[3];

        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Always zero here, as no accelerometer is read.
        /// </summary>
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
        public static bool GetMouseButton(int button) { return s_Mouse[button]; }
        public static bool GetMouseButtonDown(int button) { return s_MouseDown[button]; }
        public static int touchCount { get { return s_Touches.Count; } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }
        public static Touch[] touches { get { return s_Touches.ToArray(); } }

        // ---- injection by the player (not Unity API) ----
        public static void PressKey(KeyCode key) { if (s_Held.Add(key)) s_Down.Add(key); }
        public static void ReleaseKey(KeyCode key) { if (s_Held.Remove(key)) s_Up.Add(key); }
        public static void SetMouseButton(int button, bool pressed)
        {
            if (s_Mouse[button] == pressed) return;
            s_Mouse[button] = pressed;
            if (pressed) s_MouseDown[button] = true; else s_MouseUp[button] = true;
        }
        internal static void EndFrame()
        {
            s_Down.Clear(); s_Up.Clear();
            for (int i = 0; i < 3; i++) { s_MouseDown[i] = false; s_MouseUp[i] = false; }
        }
        internal static void ResetAll() { s_Held.Clear(); EndFrame(); s_Touches.Clear(); for (int i = 0; i < 3; i++) s_Mouse[i] = false; mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        /// <summary>
        /// Unity's Screen.width and height are read-only and report the real display; this stub
        /// starts at 720 by 1280 and lets the caller set them.
        /// </summary>
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
        public static bool fullScreen { get; set; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                // The ID is a SHA-1 hash of the machine and user names, so it changes if either
                // changes; Unity derives it from hardware identifiers instead.
                byte[] h = System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(h).ToLowerInvariant();
            }
        }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string deviceModel { get { return "PC"; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        /// <summary>
        /// The graphics values below are fixed zeros, "None" or false, because no graphics device
        /// is queried.
        /// </summary>
        public static int graphicsMemorySize { get { return 0; } }
        public static string graphicsDeviceName { get { return "None"; } }
        public static string graphicsDeviceVendor { get { return "None"; } }
        public static int graphicsDeviceID { get { return 0; } }
        public static int graphicsDeviceVendorID { get { return 0; } }
        public static string graphicsDeviceVersion { get { return "None"; } }
        public static int graphicsShaderLevel { get { return 0; } }
        public static int maxTextureSize { get { return 4096; } }
        public static int supportedRenderTargetCount { get { return 1; } }
        public static bool supportsShadows { get { return false; } }
        public static bool supportsRenderTextures { get { return false; } }
        public static bool supportsRenderToCubemap { get { return false; } }
        public static bool supportsImageEffects { get { return false; } }
        public static bool supports3DTextures { get { return false; } }
        public static bool supportsComputeShaders { get { return false; } }
        public static bool supportsInstancing { get { return false; } }
        public static bool supportsSparseTextures { get { return false; } }
        public static bool supportsVibration { get { return false; } }
        public static bool supportsGyroscope { get { return false; } }
        public static bool supportsAccelerometer { get { return false; } }
        public static bool supportsLocationService { get { return false; } }
        public static NPOTSupport npotSupport { get { return NPOTSupport.Full; } }
    }
    public enum NPOTSupport { None = 0, Restricted = 1, Full = 2 }

    /// <summary>PlayerPrefs kept in a file (PlayerPrefs.json) in Application.persistentDataPath; every change is written.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Values;
        static string s_File;

        static Dictionary<string, string> Values
        {
            get
            {
                // Prefs are kept in a text file, one escaped key, a tab and an escaped value per
                // line; each value carries a one-letter type tag (s, i or f) that the getters
                // check. On Windows, Unity uses the registry instead.
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (s_Values != null && file == s_File) return s_Values;
                s_File = file;
                s_Values = new Dictionary<string, string>();
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) s_Values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return s_Values;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n"); }
        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'r' ? '\r' : c == 'n' ? '\n' : c);
            }
            return b.ToString();
        }
        internal static void Reload() { s_Values = null; }

        /// <summary>
        /// Every setter saves the whole file at once, whereas Unity writes changes only on Save or
        /// when the application quits.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = "s" + value; Save(); }
        public static void SetInt(string key, int value) { Values[key] = "i" + value; Save(); }
        public static void SetFloat(string key, float value) { Values[key] = "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); Save(); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string v) && v[0] == 's' ? v.Substring(1) : defaultValue;
        }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out string v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            return Values.TryGetValue(key, out string v) && v[0] == 'f' ? float.Parse(v.Substring(1), System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save()
        {
            StringBuilder b = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in Values) b.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
            File.WriteAllText(s_File, b.ToString(), Encoding.UTF8);
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }
        public byte[] bytes { get { return m_Bytes; } }
        public override string ToString() { return text; }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset { get { return m_Asset; } }
    }

    public static class Resources
    {
        /// <summary>The environment variable that points at the Resources folder (default: Resources beside the program, else
        /// src/Resources found upward from it).</summary>
        public const string RootVariable = "GAME_RESOURCES";
        static readonly string[] s_TextExtensions = { ".txt", ".csv", ".json", ".bytes", ".xml", ".tsv" };
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static string s_Root;

        public static string RootPath
        {
            get
            {
                if (s_Root != null) return s_Root;
                string env = Environment.GetEnvironmentVariable(RootVariable);
                if (!string.IsNullOrEmpty(env)) return s_Root = env;
                string beside = Path.Combine(AppContext.BaseDirectory, "Resources");
                if (Directory.Exists(beside)) return s_Root = beside;
                for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                {
                    string p = Path.Combine(d.FullName, "src", "Resources");
                    if (Directory.Exists(p)) return s_Root = p;
                }
                return s_Root = Path.Combine(Directory.GetCurrentDirectory(), "Resources");
            }
            set { s_Root = value; s_Cache.Clear(); }
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = EngineLoop.NormalizePath(path);
            if (EngineLoop.s_Resources.TryGetValue(key, out Object registered))
            {
                if (systemTypeInstance.IsInstanceOfType(registered)) return registered;
                if (registered is GameObject rg && typeof(Component).IsAssignableFrom(systemTypeInstance)) return rg.GetComponent(systemTypeInstance);
            }
            if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset))
            {
                foreach (string ext in s_TextExtensions)
                {
                    string file = Path.Combine(RootPath, key + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(key) };
                }
                if (systemTypeInstance == typeof(TextAsset)) return null;
            }
            // An asset that is neither registered nor a text file comes back as a cached blank
            // placeholder, whereas Unity's Resources.Load returns null for a missing asset.
            return Placeholder(key, systemTypeInstance);
        }
        // Missing art (sprites, sounds, textures, unregistered prefabs) is a blank placeholder with that name.
        static Object Placeholder(string key, Type type)
        {
            string ck = key + "|" + type.FullName;
            if (s_Cache.TryGetValue(ck, out Object o) && o) return o;
            string name = Path.GetFileName(key);
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = EngineLoop.MakePrefab(name, null);
                o = go;
                if (typeof(Component).IsAssignableFrom(type) && type != typeof(Transform) && !type.IsAbstract) o = go.AddComponent(type);
                else if (type == typeof(Transform)) o = go.transform;
            }
            else if (!type.IsAbstract)
            {
                o = (Object)Activator.CreateInstance(type, true);
                o.name = name;
            }
            if (o != null) s_Cache[ck] = o;
            return o;
        }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            // At most one asset, loaded from the exact path, is returned; Unity's LoadAll returns
            // every matching asset in the folder.
            T one = Load<T>(path);
            return one != null ? new[] { one } : new T[0];
        }
        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            ResourceRequest r = new ResourceRequest();
            // The load happens synchronously, and the request is already complete when returned,
            // unlike Unity, which loads in the background.
            r.m_Asset = Load(path, type);
            r.Complete();
            return r;
        }
        public static AsyncOperation UnloadUnusedAssets() { AsyncOperation op = new AsyncOperation(); op.Complete(); return op; }
        /// <summary>
        /// Does nothing here; Unity unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
    }

    /// <summary>Editor-only scene drawing: there is no editor here, so only the colour is kept.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
