// Stand-in for Unity's assets and downloads: Resources (what the host registered), AsyncOperation, AssetBundle,
// WWW (http:// in the background, file://, Android jar:file:// read from streamingAssetsPath), Caching, JsonUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
namespace UnityEngine
{
    public sealed class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Host API: makes an asset loadable under a path such as "Items/Axe" (no extension).</summary>
        public static void Register(string path, Object asset) { assets[path] = asset; }
        public static Object Load(string path) { return assets.TryGetValue(path, out Object a) ? a : null; }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
        /// <summary>The assets registered at that path or under that folder.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = path.TrimEnd('/') + "/";
            return assets.Where(a => path.Length == 0 || a.Key.Equals(path, StringComparison.OrdinalIgnoreCase)
                || a.Key.StartsWith(folder, StringComparison.OrdinalIgnoreCase)).Select(a => a.Value).OfType<T>().ToArray();
        }
        /// <summary>
        /// Done at once and frees nothing, whereas Unity unloads unreferenced assets in the
        /// background.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        public bool isDone { get { return done; } }
    }

    public sealed class AssetBundle : Object
    {
        internal readonly byte[] bytes;
        internal AssetBundle(byte[] bytes) { this.bytes = bytes; }
        /// <summary>Done at once; the asset is what Resources holds under that name, if of that type.</summary>
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            Object a = Resources.Load(name);
            return new AssetBundleRequest { asset = type.IsInstanceOfType(a) ? a : null, done = true };
        }
    }
    public sealed class AssetBundleRequest : AsyncOperation { public Object asset { get; internal set; } }
    public sealed class AssetBundleManifest : Object { }

    public sealed class Caching
    {
        public static bool ready { get { return true; } }
        /// <summary>Nothing is cached (downloads are not kept), so there is nothing to clean.</summary>
        public static bool CleanCache() { return true; }
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly string url;
        readonly Task task;
        byte[] data;
        string err;
        AssetBundle bundle;

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("http://") || url.StartsWith("https://")) { task = Fetch(); return; }
            int jar = url.IndexOf("!/assets/", StringComparison.Ordinal);
            string path = url.StartsWith("jar:") && jar >= 0 ? Path.Combine(Application.streamingAssetsPath, url.Substring(jar + 9))
                : url.StartsWith("file://") ? url.Substring(7) : url;
            try { data = File.ReadAllBytes(path); }
            catch (Exception e) { err = e.Message; }
        }
        async Task Fetch()
        {
            try
            {
                using (var r = await http.GetAsync(url))
                {
                    data = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
            }
            catch (Exception e) { err = e.Message; }
        }
        /// <summary>No cache: downloads like new WWW(url).</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        /// <summary>The frame loop runs faster than real time, so the first check waits for the answer.</summary>
        public bool isDone { get { task?.Wait(); return true; } }
        /// <summary>
        /// Always 1, since isDone waits for the answer, whereas Unity's progress rises as the data
        /// arrives.
        /// </summary>
        public float progress { get { return isDone ? 1 : 0; } }
        public string error { get { return isDone ? err : null; } }
        public byte[] bytes { get { return isDone && data != null ? data : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }
        public AssetBundle assetBundle
        {
            get
            {
                // The downloaded bytes are wrapped as they are, not parsed as a bundle, so any
                // bytes give a bundle, whereas Unity gives null with an error for data that is not
                // a bundle.
                if (!isDone || err != null || data == null) return null;
                return bundle ?? (bundle = new AssetBundle(data) { name = url.Substring(url.LastIndexOf('/') + 1) });
            }
        }
        /// <summary>Nothing to release: the request holds no open resources once done.</summary>
        public void Dispose() { }
    }

    /// <summary>Public and [SerializeField] fields (Unity's serialization rules), arrays and List&lt;T&gt;.</summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return obj == null ? "" : Write(obj, obj.GetType()).ToJsonString(); }
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            return (T)Read(JsonNode.Parse(json), typeof(T));
        }

        static JsonNode Write(object v, Type t)
        {
            if (v == null) return t == typeof(string) ? JsonValue.Create("") : null;
            // Engine object references are written as null, whereas Unity's JsonUtility writes
            // them as their instance IDs.
            if (v is Object) return null;
            if (v is string || t.IsPrimitive || t.IsEnum) return JsonSerializer.SerializeToNode(v, v.GetType());
            if (v is IList list)
            {
                var a = new JsonArray();
                foreach (var e in list) a.Add(Write(e, e?.GetType() ?? typeof(object)));
                return a;
            }
            var o = new JsonObject();
            foreach (var f in Clone.SerializedFields(t)) o[f.Name] = Write(f.GetValue(v), f.FieldType);
            return o;
        }

        static object Read(JsonNode n, Type t)
        {
            if (n == null || typeof(Object).IsAssignableFrom(t)) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string) || t.IsPrimitive || t.IsEnum) return n.Deserialize(t);
            if (t.IsArray)
            {
                var items = n.AsArray();
                var a = Array.CreateInstance(t.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) a.SetValue(Read(items[i], t.GetElementType()), i);
                return a;
            }
            if (typeof(IList).IsAssignableFrom(t))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var e in n.AsArray()) list.Add(Read(e, t.GetGenericArguments()[0]));
                return list;
            }
            object o = Activator.CreateInstance(t, true);
            var obj = n.AsObject();
            foreach (var f in Clone.SerializedFields(t))
                if (obj.TryGetPropertyValue(f.Name, out JsonNode fv)) f.SetValue(o, Read(fv, f.FieldType));
            return o;
        }
    }
}
