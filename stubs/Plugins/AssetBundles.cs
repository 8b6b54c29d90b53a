// Stand-in for Unity's AssetBundleManager sample (AssetBundles), as the game customised it: bundles are downloaded
// with WWW from BaseDownloadingURL + name (no dependencies, no variants); a level "in a bundle" is the scene of that
// name, loaded through SceneManager once its bundle is downloaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace AssetBundles
{
    /// <summary>An operation a coroutine can wait on: it is stepped once a frame until done.</summary>
    public abstract class AssetBundleLoadOperation : IEnumerator
    {
        public object Current { get { return null; } }
        public bool MoveNext() { return Step(); }
        public void Reset() { }
        /// <summary>Advances the operation; true while it is still working.</summary>
        protected abstract bool Step();
    }

    public class AssetBundleLoadLevelOperation : AssetBundleLoadOperation
    {
        readonly string bundleName, levelName;
        readonly bool isAdditive;
        bool requested;

        public AssetBundleLoadLevelOperation(string bundleName, string levelName, bool isAdditive)
        {
            this.bundleName = bundleName;
            this.levelName = levelName;
            this.isAdditive = isAdditive;
        }

        /// <summary>
        /// The sample's level operation waits on SceneManager.LoadSceneAsync until it is done; this
        /// one loads the scene synchronously and ends on the following step, and a failed download
        /// ends it at once with only a logged error.
        /// </summary>
        protected override bool Step()
        {
            if (requested)
                return false;
            if (AssetBundleManager.IsDownloading(bundleName))
                return true;
            string error = AssetBundleManager.GetError(bundleName);
            if (error != null)
            {
                Debug.LogError("Failed to load level " + levelName + ": " + error);
                return false;
            }
            // The scene is built at the start of the next frame; the operation ends then.
            SceneManager.LoadScene(levelName, isAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single);
            requested = true;
            return true;
        }
    }

    public class AssetBundleManager : MonoBehaviour
    {
        public static Action<string, WWW> DownloadingAsset;
        /// <summary>True once a bundle has been downloaded.</summary>
        public static bool atleastOne;
        public static string BaseDownloadingURL { get; set; }
        public static AssetBundleManifest AssetBundleManifestObject { get; set; }

        static AssetBundleManager manager;
        static readonly Dictionary<string, WWW> downloading = new Dictionary<string, WWW>();
        static readonly Dictionary<string, WWW> loaded = new Dictionary<string, WWW>();
        static readonly Dictionary<string, string> errors = new Dictionary<string, string>();
        static string manifestName;

        public static void SetSourceAssetBundleURL(string absolutePath)
        {
            BaseDownloadingURL = absolutePath.EndsWith("/") ? absolutePath : absolutePath + "/";
        }

        /// <summary>
        /// A repeated call for a bundle that is already downloading or downloaded does nothing
        /// here, where the sample adds to the bundle's reference count.
        /// </summary>
        public static void LoadAssetBundle(string assetBundleName, bool isLoadingAssetBundleManifest)
        {
            if (isLoadingAssetBundleManifest)
                manifestName = assetBundleName;
            if (downloading.ContainsKey(assetBundleName) || loaded.ContainsKey(assetBundleName))
                return;
            if (manager == null)
            {
                var go = new GameObject("AssetBundleManager");
                DontDestroyOnLoad(go);
                manager = go.AddComponent<AssetBundleManager>();
            }
            errors.Remove(assetBundleName);
            downloading[assetBundleName] = new WWW(BaseDownloadingURL + assetBundleName);
        }

        public static AssetBundleLoadOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive)
        {
            LoadAssetBundle(assetBundleName, false);
            return new AssetBundleLoadLevelOperation(assetBundleName, levelName, isAdditive);
        }

        public static bool IsDownloading(string assetBundleName) { return downloading.ContainsKey(assetBundleName); }

        /// <summary>The download error of the bundle, or null.</summary>
        public static string GetError(string assetBundleName)
        {
            string error;
            return errors.TryGetValue(assetBundleName, out error) ? error : null;
        }

        void Update()
        {
            foreach (var pair in downloading.ToList())
            {
                var www = pair.Value;
                if (!www.isDone)
                {
                    if (DownloadingAsset != null)
                        DownloadingAsset(pair.Key, www);
                    continue;
                }
                downloading.Remove(pair.Key);
                if (www.error != null)
                {
                    errors[pair.Key] = www.error;
                    Debug.LogError("Failed downloading bundle " + pair.Key + " from " + BaseDownloadingURL + pair.Key + ": " + www.error);
                    www.Dispose();
                }
                else
                {
                    loaded[pair.Key] = www;
                    atleastOne = true;
                    if (pair.Key == manifestName)
                        AssetBundleManifestObject = www.assetBundle.LoadAssetAsync("AssetBundleManifest", typeof(AssetBundleManifest)).asset as AssetBundleManifest;
                }
                if (downloading.Count == 0 && DownloadingAsset != null)
                    DownloadingAsset(string.Empty, null);
            }
        }
    }
}
