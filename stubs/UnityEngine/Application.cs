// Stand-in for Unity's Application (paths the host sets, level loading, quit), PlayerPrefs (a file in
// persistentDataPath), SystemInfo, QualitySettings and Debug (printed to the console, raised as Debug.onLog).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine.SceneManagement;
namespace UnityEngine
{
    public sealed class Application
    {
        // Settable by the host (read-only in Unity).
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "game-data");
        public static string dataPath { get; set; } = Path.GetFullPath("Assets");
        public static string streamingAssetsPath { get; set; } = Path.GetFullPath(Path.Combine("Assets", "StreamingAssets"));
        public static string bundleIdentifier { get; set; } = "";
        /// <summary>The active scene: the last one loaded as Single.</summary>
        public static string loadedLevelName { get { return Engine.active?.name ?? ""; } }
        public static void LoadLevel(string name) { Engine.RequestLoad(name, LoadSceneMode.Single); }
        public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, LoadSceneMode.Additive); }
        public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return Engine.RequestLoad(levelName, LoadSceneMode.Additive); }
        /// <summary>
        /// Only logs the address, whereas Unity opens it in the system's browser or its handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
        /// <summary>Sends OnApplicationQuit to every active script and sets Engine.quitRequested for the host.</summary>
        public static void Quit()
        {
            if (Engine.quitRequested) return;
            Engine.quitRequested = true;
            Engine.SendMessageToAll("OnApplicationQuit");
        }
    }

    /// <summary>Kept in persistentDataPath/PlayerPrefs.json, written on every change.</summary>
    public sealed class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom)) : new Dictionary<string, string>();
                }
                return values;
            }
        }
        internal static void Reload() { values = null; }

        // Each value is stored as "<type>:<text>", type i, f or s.
        static string Get(string key, char type)
        {
            return Values.TryGetValue(key, out string v) && v[0] == type ? v.Substring(2) : null;
        }
        /// <summary>
        /// Every Set writes the whole file at once, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        static void Set(string key, char type, string value)
        {
            Values[key] = type + ":" + value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return int.Parse(Get(key, 'i') ?? "0", CultureInfo.InvariantCulture); }
        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static string GetString(string key) { return Get(key, 's') ?? ""; }
        public static void SetString(string key, string value) { Set(key, 's', value); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
    }

    /// <summary>
    /// Gives 4096 unless the host sets it, whereas Unity reports the device's memory.
    /// </summary>
    public sealed class SystemInfo
    {
        /// <summary>Megabytes; settable by the host.</summary>
        public static int systemMemorySize { get; set; } = 4096;
    }

    public sealed class QualitySettings : Object
    {
        static int level;
        /// <summary>
        /// Only stores the index, whereas Unity also applies that level's settings.
        /// </summary>
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public class Debug
    {
        /// <summary>Raised for every message logged (tests listen here).</summary>
        public static event Action<LogType, string> onLog;

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogException(Exception e) { Write(LogType.Exception, e); }
        /// <summary>No rendering: nothing to draw.</summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine(type == LogType.Log ? text : type + ": " + text);
            onLog?.Invoke(type, text);
        }
    }
}
