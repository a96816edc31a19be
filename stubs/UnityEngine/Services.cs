// Stand-in for Unity's services: the log, Application (paths and network from settings),
// PlayerPrefs (kept in memory, written to a file on Save and when the game ends), Screen, Input
// (fed by the host and the tests), JsonUtility, SystemInfo and the Android bridge for
// android.os.SystemClock and the package manager.
//
// Settings (environment variables):
//   UNITY_PERSISTENT_DATA_PATH  the folder for saves (default: ./persistent under the working folder)
//   UNITY_STREAMING_ASSETS_PATH the shipped data (default: StreamingAssets beside the program)
//   UNITY_INTERNET              "none" makes Application.internetReachability NotReachable
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        static void Write(LogType type, string text)
        {
            Console.Out.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
            Application.RaiseLog(text, type);
        }
        public static void Log(object message) => Write(LogType.Log, message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Write(LogType.Warning, message?.ToString() ?? "Null");
        public static void LogError(object message) => Write(LogType.Error, message?.ToString() ?? "Null");
        public static void LogException(Exception e) => Write(LogType.Exception, e.ToString());
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian = 18, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian,
        Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai,
        Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        /// <summary>
        /// The stack trace handed to logMessageReceived is always empty in this stub, where Unity
        /// passes the stack trace of the message.
        /// </summary>
        internal static void RaiseLog(string text, LogType type) => logMessageReceived?.Invoke(text, "", type);

        static string Setting(string name) => Environment.GetEnvironmentVariable(name);

        public static string persistentDataPath
        {
            get
            {
                var p = Setting("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static string streamingAssetsPath
        {
            get
            {
                var p = Setting("UNITY_STREAMING_ASSETS_PATH");
                return string.IsNullOrEmpty(p) ? Path.Combine(AppContext.BaseDirectory, "StreamingAssets") : p;
            }
        }
        public static NetworkReachability internetReachability =>
            string.Equals(Setting("UNITY_INTERNET"), "none", StringComparison.OrdinalIgnoreCase)
                ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Always Android here, whatever machine runs the program, where Unity reports the platform
        /// it actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string identifier => "com.studio.game";
        /// <summary>
        /// Settable in this stub so the host or tests can pick a language, unlike Unity, where
        /// systemLanguage is read-only and comes from the device.
        /// </summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        /// <summary>
        /// Only writes a log line in this stub, where Unity opens the address in the system's
        /// browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static void Quit() { Debug.Log("Application.Quit"); EngineLoop.Quit(); }

        internal static void ResetState() { systemLanguage = SystemLanguage.English; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonNode> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Dictionary<string, JsonNode> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, JsonNode>();
                if (File.Exists(FilePath))
                    foreach (var kv in JsonNode.Parse(File.ReadAllText(FilePath)).AsObject())
                        values[kv.Key] = kv.Value?.DeepClone();
                return values;
            }
        }
        internal static void Reload() => values = null;

        public static void SetInt(string key, int value) => Values[key] = JsonValue.Create(value);
        public static void SetString(string key, string value) => Values[key] = JsonValue.Create(value ?? "");
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && v is JsonValue j && j.TryGetValue<int>(out var i) ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out var v) && v is JsonValue j && j.TryGetValue<string>(out var s) ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void Save()
        {
            var o = new JsonObject();
            foreach (var kv in Values) o[kv.Key] = kv.Value?.DeepClone();
            File.WriteAllText(FilePath, o.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed 720 by 1280 until something sets it, and settable here, unlike Unity, whose
        /// read-only width and height give the real screen or window size.
        /// </summary>
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; }
    }

    public enum KeyCode { Escape = 27 }

    // Input fed from outside: the host and the tests place the pointer and press keys.
    public static class Input
    {
        static readonly HashSet<KeyCode> downThisFrame = new HashSet<KeyCode>();
        static int downFrame = -1;
        // A key pressed before the engine starts again is not pressed after.
        static Input() { EngineLoop.ResetHooks += () => { downThisFrame.Clear(); downFrame = -1; }; }
        /// <summary>
        /// Settable so the host and tests can place the pointer, unlike Unity, where mousePosition
        /// is read-only and follows the real mouse.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        // Presses a key for the next frame.
        public static void PressKey(KeyCode key)
        {
            if (downFrame != Time.frameCount + 1) { downThisFrame.Clear(); downFrame = Time.frameCount + 1; }
            downThisFrame.Add(key);
        }
        public static bool GetKeyDown(KeyCode key) => downFrame == Time.frameCount && downThisFrame.Contains(key);
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Both values are fixed in this stub, where Unity reports the device's own identifier and
        /// memory size.
        /// </summary>
        public static string deviceUniqueIdentifier => "device-0001";
        public static int systemMemorySize => 4096;
    }

    // Unity's Social API over the platform's sign-in (Google Play Games / Game Center): here the
    // player is never signed in, so nothing behind sign-in is reached; a report fails.
    public static class Social
    {
        public sealed class LocalUser { public bool authenticated => false; }
        public static LocalUser localUser { get; } = new LocalUser();
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback?.Invoke(false);
    }

    // JsonUtility: the public fields (and [SerializeField] ones) of [Serializable] types, by exact
    // name.
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) =>
            obj == null ? "" : ToNode(obj, obj.GetType()).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            var o = Activator.CreateInstance(type, true);
            Fill(o, JsonNode.Parse(json) as JsonObject);
            return o;
        }

        static IEnumerable<FieldInfo> Fields(Type t) =>
            t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
             .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)));

        static JsonNode ToNode(object v, Type t)
        {
            // A null list or nested object becomes JSON null in this stub, where Unity's
            // JsonUtility writes an empty array or an object of default fields.
            if (v == null) return t == typeof(string) ? JsonValue.Create("") : null;
            switch (v)
            {
                case string s: return JsonValue.Create(s);
                case bool b: return JsonValue.Create(b);
                case Enum e: return JsonValue.Create(Convert.ToInt64(e));
                case float f: return JsonValue.Create(f);
                case double d: return JsonValue.Create(d);
                case IConvertible c when t.IsPrimitive: return JsonValue.Create(Convert.ToDecimal(c, CultureInfo.InvariantCulture));
                case System.Collections.IList list:
                    var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments().FirstOrDefault() ?? typeof(object);
                    var a = new JsonArray();
                    foreach (var x in list) a.Add(ToNode(x, et));
                    return a;
            }
            var o = new JsonObject();
            foreach (var f in Fields(v.GetType())) o[f.Name] = ToNode(f.GetValue(v), f.FieldType);
            return o;
        }

        static void Fill(object target, JsonObject o)
        {
            if (o == null) return;
            foreach (var f in Fields(target.GetType()))
                if (o.TryGetPropertyValue(f.Name, out var n)) f.SetValue(target, FromNode(n, f.FieldType, f.GetValue(target)));
        }

        static object FromNode(JsonNode n, Type t, object existing)
        {
            if (n == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return n.GetValue<string>();
            if (t.IsEnum) return Enum.ToObject(t, n.GetValue<long>());
            if (t == typeof(bool)) return n.GetValue<bool>();
            if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(n.GetValue<double>(), t, CultureInfo.InvariantCulture);
            if (t.IsArray)
            {
                var arr = n.AsArray();
                var r = Array.CreateInstance(t.GetElementType(), arr.Count);
                for (int i = 0; i < arr.Count; i++) r.SetValue(FromNode(arr[i], t.GetElementType(), null), i);
                return r;
            }
            if (typeof(System.Collections.IList).IsAssignableFrom(t))
            {
                var list = (System.Collections.IList)Activator.CreateInstance(t);
                foreach (var x in n.AsArray()) list.Add(FromNode(x, t.GetGenericArguments()[0], null));
                return list;
            }
            var o = existing ?? Activator.CreateInstance(t, true);
            Fill(o, n as JsonObject);
            return o;
        }
    }

    // Android's Java bridge: android.os.SystemClock.elapsedRealtime, counting from the boot as on a
    // device: the machine's uptime when the engine started plus the player loop's time since, so it
    // goes on between starts; and the activity's package manager, which finds no other app installed.
    public class AndroidJavaObject : IDisposable
    {
        static long uptimeAtStart = Environment.TickCount64;
        static AndroidJavaObject() { EngineLoop.ResetHooks += () => uptimeAtStart = Environment.TickCount64; }
        readonly string className;
        /// <summary>
        /// The constructor arguments are ignored and no Java object is created; only the class name
        /// is kept to choose among the calls answered below.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (className == "android.os.SystemClock" && (methodName == "elapsedRealtime" || methodName == "uptimeMillis"))
                return (T)(object)(uptimeAtStart + (long)(Time.realtimeSinceStartupAsDouble * 1000.0));
            // Any other static call throws here, where Unity calls through to the Java method.
            throw new NotSupportedException("AndroidJavaObject " + className + "." + methodName);
        }
        public T Call<T>(string methodName, params object[] args)
        {
            if (className == "android.app.Activity" && methodName == "getPackageManager")
                return (T)(object)new AndroidJavaObject("android.content.pm.PackageManager");
            if (className == "android.content.pm.PackageManager" && methodName == "getLaunchIntentForPackage")
                return default;
            return CallStatic<T>(methodName, args);
        }
        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return (T)(object)new AndroidJavaObject("android.app.Activity");
            return default;
        }
        /// <summary>
        /// Does nothing in this stub, where Unity releases the Java reference.
        /// </summary>
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
