using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Common helpers: logging, downloads, files and enum parsing.
/// </summary>
public static class Base {
    public enum SaveMode {
        /// <summary>
        /// The file is replaced by the new data.
        /// </summary>
        Rewrite
    }

    public static void LogError(string message) {
        Debug.LogError("[Base] " + message);
    }

    /// <summary>
    /// Coroutine that downloads url, reporting progress while it runs, then either the error or
    /// the downloaded text.
    /// </summary>
    public static IEnumerator WWWLoad(string url, Action<float> onProgress, Action<string> onError, Action<string> onComplete) {
        using (WWW www = new WWW(url)) {
            while (!www.isDone) {
                onProgress(www.progress);
                yield return null;
            }
            onProgress(1f);
            if (string.IsNullOrEmpty(www.error)) {
                onComplete(www.text);
            }
            else {
                onError(www.error);
            }
        }
    }

    public static void SaveFile(byte[] data, string path, SaveMode mode) {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, data);
    }

    public static T StringToEnum<T>(string value) {
        return (T)Enum.Parse(typeof(T), value, true);
    }
}
