// Stand-in for the Unity 4 engine (UnityEngine.dll), not Unity itself: Application, Debug,
// Resources (text from the project's Resources/ folder, any other asset a blank placeholder),
// PlayerPrefs (a file in the data folder), Input (keys and touches set for a frame), Screen,
// SystemInfo and WWW (a real HTTP request).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Chinese, English, Japanese, Korean, French, German, Spanish, Unknown }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        /// <summary>
        /// Always true here; Unity gives false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static string dataPath { get { return UnityHost.DataPath; } }
        /// <summary>
        /// Fixed at English unless code sets it; Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        /// <summary>
        /// Stays NotReachable unless code sets it; Unity reports the device's actual network state.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
        public static readonly List<string> openedURLs = new List<string>();

        static Application() { loadedLevelName = ""; }

        public static void LoadLevel(string name) { UnityHost.RequestLoad(name, false); }
        public static void LoadLevelAdditive(string name) { UnityHost.RequestLoad(name, true); }
        public static AsyncOperation LoadLevelAsync(string name) { return UnityHost.RequestLoad(name, false); }
        /// <summary>
        /// Only records and logs the URL; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
        /// <summary>
        /// Only logs; Unity closes the player.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); }
    }

    public static class Debug
    {
        public static void Log(object message) { UnityHost.Log(LogType.Log, Convert.ToString(message)); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { UnityHost.Log(LogType.Warning, Convert.ToString(message)); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { UnityHost.Log(LogType.Error, Convert.ToString(message)); }
        public static void LogException(Exception exception) { UnityHost.Log(LogType.Exception, exception.ToString()); }
    }

    public class TextAsset : Object
    {
        internal string content = "";
        internal byte[] data = new byte[0];

        public string text { get { return content; } }
    }

    /// <summary>Loads text resources from the Resources folder by path without extension; any other asset is a blank placeholder named after its path.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, null); }

        public static Object Load(string path, Type type)
        {
            string key = path + "|" + (type == null ? "" : type.FullName);
            Object found;
            if (cache.TryGetValue(key, out found) && found != null) return found;
            Object set;
            if (assets.TryGetValue(path, out set) && set != null)
                return type == null || type.IsInstanceOfType(set) ? set : set is GameObject && typeof(Component).IsAssignableFrom(type) ? ((GameObject)set).GetComponent(type) : null;
            // A missing asset gives a placeholder here, whereas Unity's Resources.Load returns
            // null.
            found = LoadText(path, type) ?? Placeholder(path, type);
            cache[key] = found;
            return found;
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>
        /// Nothing is unloaded; the operation comes back already done.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }

        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        internal static void ClearCache() { cache.Clear(); assets.Clear(); }
        internal static void Set(string path, Object asset) { assets[path] = asset; }

        static TextAsset LoadText(string path, Type type)
        {
            if (type != null && !type.IsAssignableFrom(typeof(TextAsset))) return null;
            string dir = Path.Combine(UnityHost.ResourcesPath, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string file = null;
            foreach (string f in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) { file = f; break; }
            if (file == null) return null;
            byte[] bytes = File.ReadAllBytes(file);
            return new TextAsset { name = Path.GetFileName(path), data = bytes, content = new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF') };
        }

        static Object Placeholder(string path, Type type)
        {
            string name = Path.GetFileName(path);
            if (type == null) type = GuessType(path);
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = UnityHost.NewPrefab(name);
                if (type == typeof(Transform)) return go.transform;
                if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type) ?? go.AddComponent(type);
                return go;
            }
            if (type.IsAbstract) type = type == typeof(Texture) ? typeof(Texture2D) : type;
            Object asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        static Type GuessType(string path)
        {
            string p = path.ToLowerInvariant();
            if (p.Contains("sound") || p.Contains("bgm") || p.Contains("audio")) return typeof(AudioClip);
            if (p.Contains("texture") || p.Contains("icon") || p.Contains("image")) return typeof(Texture2D);
            if (p.Contains("material")) return typeof(Material);
            return typeof(GameObject);
        }
    }

    /// <summary>Keys kept in a file (PlayerPrefs.txt) in the data folder: one key a line, tab-separated kind and value.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(UnityHost.DataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                {
                    string[] parts = line.Split(new[] { '\t' }, 3);
                    if (parts.Length < 3) continue;
                    string key = Unescape(parts[0]), v = Unescape(parts[2]);
                    if (parts[1] == "i") values[key] = int.Parse(v);
                    else if (parts[1] == "f") values[key] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
                    else values[key] = v;
                }
                return values;
            }
        }

        internal static void Reload() { values = null; }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 >= s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return b.ToString();
        }

        public static void Save()
        {
            Directory.CreateDirectory(UnityHost.DataPath);
            StringBuilder b = new StringBuilder();
            foreach (KeyValuePair<string, object> p in Values)
            {
                string kind = p.Value is int ? "i" : p.Value is float ? "f" : "s";
                string v = p.Value is float ? ((float)p.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : p.Value.ToString();
                b.Append(Escape(p.Key)).Append('\t').Append(kind).Append('\t').Append(Escape(v)).Append('\n');
            }
            File.WriteAllText(FilePath, b.ToString(), new UTF8Encoding(false));
        }

        /// <summary>
        /// Each set writes the whole file at once, whereas Unity keeps the values in memory until
        /// Save or quit.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }

        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
    }

    /// <summary>Keys and touches that the start or a test sets for the next frame (UnityHost.PressKey, UnityHost.SetTouches).</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        internal static readonly HashSet<KeyCode> releaseNext = new HashSet<KeyCode>();

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            up.UnionWith(releaseNext);
            releaseNext.Clear();
            touches = new Touch[0];
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, settable fields here; in Unity, width and height are read-only and give the real
        /// screen size.
        /// </summary>
        public static int width = 960;
        public static int height = 640;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "UnityHost"; } }
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
        /// <summary>
        /// Always false here; Unity reports the real device.
        /// </summary>
        public static bool supportsImageEffects { get { return false; } }
    }

    /// <summary>An HTTP request, made in the background; isDone once the answer (or the failure) has come.</summary>
    public class WWW
    {
        /// <summary>
        /// Requests fail after 10 seconds here; Unity's WWW has no timeout of its own.
        /// </summary>
        static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly System.Threading.Tasks.Task<byte[]> request;

        public WWW(string url) { request = client.GetByteArrayAsync(url); }

        public bool isDone { get { return request.IsCompleted; } }
        public string error
        {
            get
            {
                if (!isDone) return null;
                return request.IsFaulted ? request.Exception.GetBaseException().Message : request.IsCanceled ? "timed out" : null;
            }
        }
        public byte[] bytes { get { return isDone && error == null ? request.Result : new byte[0]; } }
        public string text { get { return new UTF8Encoding(false).GetString(bytes); } }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
    }
}
