// Stand-in for the Unity engine core: objects, components, transforms, script life, time, scenes, assets, prefs, WWW.
using System;
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine
{
    public class Object
    {
        public string name { get { return null; } set { } }
        public static void Destroy(Object obj) { }
        public static void DontDestroyOnLoad(Object target) { }
        public static T FindObjectOfType<T>() where T : Object { return null; }
        public static Object FindObjectOfType(Type type) { return null; }
        public static T[] FindObjectsOfType<T>() where T : Object { return null; }
        public static Object Instantiate(Object original) { return null; }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return null; }
        public static T Instantiate<T>(T original) where T : Object { return null; }
        public static implicit operator bool(Object exists) { return false; }
        public static bool operator ==(Object x, Object y) { return false; }
        public static bool operator !=(Object x, Object y) { return false; }
        public override bool Equals(object o) { return false; }
        public override int GetHashCode() { return 0; }
    }
    public class Component : Object
    {
        public Transform transform { get { return null; } }
        public GameObject gameObject { get { return null; } }
        public string tag { get { return null; } set { } }
        public T GetComponent<T>() { return default(T); }
        public T GetComponentInChildren<T>() { return default(T); }
        public T GetComponentInParent<T>() { return default(T); }
        public T[] GetComponents<T>() { return null; }
        public T[] GetComponentsInChildren<T>() { return null; }
        public T[] GetComponentsInParent<T>() { return null; }
        public bool CompareTag(string tag) { return false; }
    }
    public class Behaviour : Component { public bool enabled { get { return false; } set { } } }
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return null; }
        public void StopCoroutine(IEnumerator routine) { }
        public void Invoke(string methodName, float time) { }
    }
    public sealed class GameObject : Object
    {
        public GameObject() { }
        public GameObject(string name) { }
        public Transform transform { get { return null; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get { return 0; } set { } }
        public bool activeSelf { get { return false; } }
        public bool activeInHierarchy { get { return false; } }
        public bool isStatic { get { return false; } set { } }
        public void SetActive(bool value) { }
        public T GetComponent<T>() { return default(T); }
        public T GetComponentInChildren<T>() { return default(T); }
        public T GetComponentInParent<T>() { return default(T); }
        public T[] GetComponentsInChildren<T>() { return null; }
        public T AddComponent<T>() where T : Component { return null; }
        public static GameObject FindGameObjectWithTag(string tag) { return null; }
    }
    public class Transform : Component, IEnumerable
    {
        public Vector3 position { get; set; }
        public Vector3 localPosition { get; set; }
        public Quaternion rotation { get; set; }
        public Quaternion localRotation { get; set; }
        public Vector3 eulerAngles { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; }
        public Vector3 lossyScale { get { return default(Vector3); } }
        public Vector3 forward { get; set; }
        public Vector3 up { get; set; }
        public Vector3 right { get; set; }
        public Transform parent { get; set; }
        public Transform root { get { return null; } }
        public int childCount { get { return 0; } }
        public void SetParent(Transform parent) { }
        public Transform GetChild(int index) { return null; }
        public int GetSiblingIndex() { return 0; }
        public void SetSiblingIndex(int index) { }
        public void Rotate(float xAngle, float yAngle, float zAngle) { }
        public void Translate(float x, float y, float z) { }
        public void LookAt(Transform target) { }
        public void LookAt(Vector3 worldPosition) { }
        public Vector3 TransformPoint(Vector3 position) { return position; }
        public Vector3 TransformDirection(Vector3 direction) { return direction; }
        public Vector3 InverseTransformDirection(Vector3 direction) { return direction; }
        public IEnumerator GetEnumerator() { return null; }
    }
    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; }
    }
    public class Time
    {
        public static float deltaTime { get { return 0; } }
        public static float fixedDeltaTime { get { return 0; } set { } }
        public static float unscaledDeltaTime { get { return 0; } }
        public static float realtimeSinceStartup { get { return 0; } }
        public static float time { get { return 0; } }
        public static float timeScale { get { return 0; } set { } }
        public static float timeSinceLevelLoad { get { return 0; } }
    }
    public class Debug
    {
        public static void Log(object message) { }
        public static void LogError(object message) { }
        public static void LogWarning(object message) { }
        public static void LogWarningFormat(string format, params object[] args) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }
    public sealed class Resources
    {
        public static Object Load(string path) { return null; }
        public static T[] LoadAll<T>(string path) where T : Object { return null; }
        public static AsyncOperation UnloadUnusedAssets() { return null; }
    }
    public class AsyncOperation : YieldInstruction { public bool isDone { get { return false; } } }
    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { public WaitForSeconds(float seconds) { } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public WaitForSecondsRealtime(float time) { }
        public override bool keepWaiting { get { return false; } }
    }
    public sealed class Application
    {
        public static string persistentDataPath { get { return null; } }
        public static string dataPath { get { return null; } }
        public static string streamingAssetsPath { get { return null; } }
        public static string loadedLevelName { get { return null; } }
        public static string bundleIdentifier { get { return null; } }
        public static void LoadLevel(string name) { }
        public static void LoadLevelAdditive(string name) { }
        public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return null; }
        public static void OpenURL(string url) { }
        public static void Quit() { }
    }
    public sealed class PlayerPrefs
    {
        public static bool HasKey(string key) { return false; }
        public static int GetInt(string key) { return 0; }
        public static void SetInt(string key, int value) { }
        public static string GetString(string key) { return null; }
        public static void SetString(string key, string value) { }
        public static void SetFloat(string key, float value) { }
    }
    public sealed class SystemInfo { public static int systemMemorySize { get { return 0; } } }
    public sealed class QualitySettings : Object { public static void SetQualityLevel(int index) { } }
    public sealed class Caching
    {
        public static bool ready { get { return false; } }
        public static bool CleanCache() { return false; }
    }
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return null; }
        public static T FromJson<T>(string json) { return default(T); }
    }
    public sealed class WWW : IDisposable
    {
        public WWW(string url) { }
        public static WWW LoadFromCacheOrDownload(string url, int version) { return null; }
        public bool isDone { get { return false; } }
        public float progress { get { return 0; } }
        public string error { get { return null; } }
        public string text { get { return null; } }
        public byte[] bytes { get { return null; } }
        public AssetBundle assetBundle { get { return null; } }
        public void Dispose() { }
    }
    public sealed class AssetBundle : Object
    {
        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return null; }
    }
    public sealed class AssetBundleRequest : AsyncOperation { public Object asset { get { return null; } } }
    public sealed class AssetBundleManifest : Object { }
    public class PropertyAttribute : Attribute { }
    public sealed class SerializeField : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public class SpaceAttribute : PropertyAttribute { public SpaceAttribute(float height) { } }
    public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1 }
    public enum ReflectionProbeUsage { Off = 0, Simple = 3 }
}
namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get { return null; } }
        public bool isLoaded { get { return false; } }
    }
    public enum LoadSceneMode { Single = 0, Additive = 1 }
    public class SceneManager
    {
        public static int sceneCount { get { return 0; } }
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetSceneByName(string name) { return default(Scene); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { }
        public static bool UnloadScene(string sceneName) { return false; }
    }
}
