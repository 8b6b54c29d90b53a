/*
 * Bootstraps downloadable content. A persistent singleton fetches a JSON config from the content
 * server, or falls back to a copy saved on an earlier run. It clears the bundle cache when the
 * config version differs from the one stored in PlayerPrefs, installs the asset bundle manifest
 * into AssetBundleManager, downloads map files, then requests each base bundle and records the
 * version. Instance either finds the component or additively loads the scene that holds it, and a
 * static flag plus a sceneLoaded callback keep that load from being started twice. The static
 * conected flag is cleared when the online config can't be fetched and gates cache cleaning and
 * map downloads.
 */
#define USE_BUNDLE_MANAGER
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using GALMEZA.Patterns;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using AssetBundles;

public class ContentManager : MonoBehaviour
{
    const string sceneName = "ContentManager";
    const string configURL = "ContentManagerConfig.txt";
    const string itemSources = "ItemSources";
    const string currentVersionKey = "version";
    const string assetBundleManifestName = "assetbundlemanifest";

    #region Instance
    static ContentManager instance;

    static bool isLoading = false;
    /// <summary>
    /// Once subscribed it runs on every scene load, but only the load of the scene named by
    /// sceneName clears isLoading.
    /// </summary>
    public static UnityEngine.Events.UnityAction<Scene, LoadSceneMode> _contentManagerLoaded = delegate(Scene sc, LoadSceneMode mode)
                                                                                               {
                                                                                                   if (sc.name == ContentManager.sceneName)
                                                                                                   {
                                                                                                       Debug.LogWarning("[ContentManager] LoadScene !Finished!");
                                                                                                       ContentManager.isLoading = false;
                                                                                                   }
                                                                                               };

    public static ContentManager Instance
    {
        // Looks for an existing component first. If none exists and no load is running, it starts
        // an additive load of the ContentManager scene. SceneManager.LoadScene finishes on the
        // next frame, so the second lookup can still return null on the frame that starts the
        // load.
        get
        {                      
            if (instance == null)
                instance = FindObjectOfType<ContentManager>();
        
            if (instance == null)
            {
                if(!isLoading)
                {
                    Debug.LogWarning("[ContentManager] LoadScene");
                    isLoading = true;
                    SceneManager.sceneLoaded += _contentManagerLoaded;
                    SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
                }
                instance = FindObjectOfType<ContentManager>();
            }
        
            return instance;
        }
    }
    #endregion


    public ContentDownloadIndicator indicatior;

    static readonly string[] serversURL = new string[] 
	{
		"203.0.113.17"
	};


    static string sourceURL = "http://" + (Environment.GetEnvironmentVariable("CONTENT_SERVER") ?? serversURL[0]) + "/AssetBundles" + MySingleton.bundleVersion + "/";
    /// <summary>
    /// Read from PlayerPrefs in Awake and stays 0 when the key is absent.
    /// </summary>
    int currentVersion;

    [SerializeField]
    GameObject contentPrafab;

    [SerializeField]
    Transform contentSlotsRoot;

    [SerializeField]
    Config config;

    /// <summary>
    /// Starts true and is set false by InitializeConfig when the online config can't be downloaded
    /// or parsed.
    /// </summary>
    public static bool conected = true;
    string localConfigPath;
    public string localManifestPath;

    #region test
    public static bool isStarted =false;

    /// <summary>
    /// When true, the download indicator canvas is hidden while bundles download.
    /// </summary>
    public static bool backGroundMode = true;

    public static bool forceLow = false;
    #endregion


    void Awake()
    {
        // For a non-empty asset name, shows or hides the canvas according to backGroundMode.
        // Playable requires AssetBundleManager.atleastOne and no active download, and progress
        // reads 1 when download is null.
        AssetBundleManager.DownloadingAsset += 
        (name, download) => 
        {
            if (name != string.Empty )
            {
                if(!backGroundMode )
                {
                    indicatior.SetCanvas(true);
                }
                else
                {
                    indicatior.SetCanvas(false);
                }
                
            }

            indicatior.SetPlayable(AssetBundleManager.atleastOne && download == null);
            indicatior.SetProgress( download != null ? download.progress : 1 );
            indicatior.SetMessage(name);
        };

        // The config copy lives in writable persistent data so the offline fallback can read it on
        // later runs.
        localConfigPath = Application.persistentDataPath + "/" + "config";
        localManifestPath = Application.streamingAssetsPath + "/" + "localManifest";

        DontDestroyOnLoad(gameObject);
        // Must be set before Start's coroutine issues any bundle request.
        AssetBundleManager.SetSourceAssetBundleURL(sourceURL);    
        instance = this;

        if(PlayerPrefs.HasKey(currentVersionKey))
        {
           currentVersion = PlayerPrefs.GetInt(currentVersionKey);
        }


        // Because isStarted is static, MainMenu is loaded only by the first ContentManager to
        // wake, and only when it is the sole loaded scene.
        if(!isStarted)
        {        
            if(SceneManager.sceneCount == 1)
            {
                Application.LoadLevelAdditiveAsync("MainMenu");
            }

            isStarted =true;
        }

    }

    void SetError(string error)
    {
        Base.LogError(error);
        indicatior.SetMessage(error);
    }

    /// <summary>
    /// The order matters: the config supplies the version and manifest name, the manifest must be
    /// installed before bundles are requested, and the version is saved only after the base bundles
    /// are requested.
    /// </summary>
    protected IEnumerator Start()
    {
        indicatior.SetTitle("Checking internet connection");
        indicatior.SetMessage(string.Empty);

        yield return InitializeConfig();

        // Clean cache
        if( conected && PlayerPrefs.GetInt(currentVersionKey) != config.version)
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so a first online run with config
            // version 3 compares 0 against 3 and clears the cache. Offline runs never clear it.
            Caching.CleanCache();
        }


        // The manifest step runs whether online or offline; offline it can only succeed from the
        // cache.
        if (config != null)
            yield return InitializeManifest(config.manifest);

        #region load local\server global map
        
        if( conected )
        {
            yield return LoadGlobalMap("globalMap.xml", Application.persistentDataPath + "/");
            yield return LoadGlobalMap(itemSources, Application.persistentDataPath + "/");
        }

        #endregion

        // ONLINE
        if (config != null)
        {
            // Waits until Caching reports ready, logging once per frame.
            while(!Caching.ready)
            {
                Debug.LogError("!Caching.ready");
                yield return null;
            }

            indicatior.SetTitle("Updating");
            indicatior.SetMessage(string.Empty);
            yield return UpdateVersion(config);
        }
       
       // Online, the final title reads "Version Valid"; offline it reads "Offline mode".
       var title = conected ? "Version Valid" : "Offline mode";

       indicatior.SetTitle(title);
    }

    /// <summary>
    /// Resets config to null so that a null value afterwards means the download or parse failed. On
    /// success the parsed config is saved so that a later offline run can load it.
    /// </summary>
    IEnumerator InitializeConfig()
    {
        config = null;
        Debug.Log("InitializeConfig started " + sourceURL + configURL);
        // Download online version of config file
        yield return Base.WWWLoad(sourceURL + configURL, indicatior.SetProgress, SetError, 
        delegate(string data) 
        {
            try
            {
                config = JsonUtility.FromJson<Config>(data);
                SaveConfig(config, localConfigPath);
            }
            catch (Exception exp)
            {
                Base.LogError(exp.Message);
            }
        });

        // can't download config file - take it local
        if (config == null)
        {
            // Any failure to get a usable online config switches the session into offline mode.
            conected = false;
            Debug.LogWarning("LoadLocalConfig");
            config = LoadLocalConfig(localConfigPath);
        }

        if (config == null)
        {
            SetError("Config loading failed!");
            Debug.LogError("Config loading failed!");
        }
        Debug.Log("InitializeConfig finished");
    }


    string GetFilePathFromCache(string name)
    {
        return Application.streamingAssetsPath + "/" + name;
    }

    #region low settings

    void SetSettingsLow ()
    {
        SettingsController.Instance.SetSettings(4);
        GameEvents.EventManager.Instance.SetWaterMaterial(SettingsController.Instance.waterMaterials[0]);
        SettingsController.Instance.SetCameraFar(100);
    }
 
    #endregion

    /// <summary>
    /// Creates one slot per bundle in config, using the bundle's name both as its identifier and as
    /// its display text. Scale is reset because SetParent keeps the world transform by default,
    /// which would alter the slot's local scale under the root.
    /// </summary>
    void CreateContentSlots(string[] availableContent)
    {
        foreach (var curBundle in config.bundles)
        {
            GameObject _contentSlot = Instantiate(contentPrafab);
            _contentSlot.transform.SetParent(contentSlotsRoot);
            _contentSlot.transform.localScale = Vector3.one;
            Debug.LogWarning( curBundle.name );

            _contentSlot.GetComponent<ContentSlot>().UpdateSlot( curBundle.name, curBundle.name, curBundle.link);
        }
    }

    /// <summary>
    /// Requests base bundles one at a time in config order, then waits one more frame before
    /// storing config.version.
    /// </summary>
    protected IEnumerator UpdateVersion(Config config)
    {
        foreach (string bundleName in config.baseBundles)
        {
           yield return LoadingBundle(bundleName);
        }

        yield return null;
        PlayerPrefs.SetInt(currentVersionKey, config.version);
    }

    /// <summary>
    /// Serialises to JSON and writes it as UTF-8, replacing any existing file.
    /// </summary>
    public void SaveConfig(Config config, string path)
    {
        string textConfig = JsonUtility.ToJson(config);
        Base.SaveFile(System.Text.Encoding.UTF8.GetBytes(textConfig), path, Base.SaveMode.Rewrite);
    }

    /// <summary>
    /// Returns null when the file is missing or empty; otherwise the file's text is parsed as a
    /// Config.
    /// </summary>
    public Config LoadLocalConfig(string path)
    {
        if(!File.Exists(path))
        {
            Debug.LogError("Cant find local config");
            return null;
        }

        var binaryConfig = File.ReadAllBytes(path);

        if(binaryConfig.Length == 0)
            return null;

        Debug.Log(System.Text.Encoding.Default.GetString(binaryConfig));

        return JsonUtility.FromJson<Config>(System.Text.Encoding.Default.GetString(binaryConfig));
    }

    /// <summary>
    /// Downloads BaseDownloadingURL + dataName, reporting progress every frame, and saves the text
    /// to savePath + dataName. On error it logs and returns without touching any existing file.
    /// </summary>
    public IEnumerator LoadGlobalMap(string dataName, string savePath)
    {
        Debug.Log(string.Format("Download {0} started", dataName));
        string url = AssetBundleManager.BaseDownloadingURL + dataName;

        // Start a download of the given URL
        var www = new WWW(url);

        // Wait for download to complete
        while (!www.isDone)
        {
            indicatior.SetProgress(www.progress);
            yield return null;
        }

        if (www.error != null)
        {
            Debug.LogError("LoadingBundle error" + www.error);
            www.Dispose();
            yield break;
        }

        string textMap = www.text;
        Base.SaveFile(System.Text.Encoding.UTF8.GetBytes(textMap), savePath + dataName, Base.SaveMode.Rewrite);

        www.Dispose();
    }

    [Obsolete("better use AssetBundleManager.LoadAssetBundle")]
    public void StartLoadBundle(string bundleName)
    {
        StartCoroutine(LoadingBundle(bundleName));
    }

    [Obsolete("better use AssetBundleManager.LoadAssetBundle")]
    public IEnumerator LoadingBundle(string bundleName)
    {
        // Only starts the load and yields once, so the caller resumes without waiting for the
        // bundle to finish.
        AssetBundleManager.LoadAssetBundle(bundleName,false);
        yield return null;
    }

    /// <summary>
    /// Waits until InitializeManifest has installed a manifest, then lowercases the bundle name
    /// before requesting the level. A null request ends the coroutine without loading; otherwise it
    /// logs the elapsed real time.
    /// </summary>
    public IEnumerator LoadSceneAnync(string bundle, string sceneName, LoadSceneMode mode)
    {
        while (!AssetBundleManager.AssetBundleManifestObject)
        {
            yield return null;
        }

        float startTime = Time.realtimeSinceStartup;

        Debug.LogWarning("LoadSceneAnync " + bundle + " " + sceneName);
        bundle = bundle.ToLower();
        // Additive mode is passed as true and every other mode as false.
        AssetBundleLoadOperation request = AssetBundleManager.LoadLevelAsync(bundle, sceneName, mode == LoadSceneMode.Additive);

        if (request == null)
            yield break;

        yield return StartCoroutine(request);

        var elapsedTime = Time.realtimeSinceStartup - startTime;
        Debug.LogWarning("Finished loading scene " + sceneName + " in " + elapsedTime + " seconds");
    }


    IEnumerator InitializeManifest(string manifestBunleName)
    {
        Debug.LogWarning(conected.ToString() + config.version + " InitializeManifest " + manifestBunleName);

        string fullURL = sourceURL + manifestBunleName;
        // Using config.version as the cache version means a raised version number downloads a
        // fresh manifest bundle, while an unchanged one reuses the cached copy.
        WWW readCache = WWW.LoadFromCacheOrDownload(fullURL, config.version);
        
         while (!readCache.isDone)
         { 
             yield return null;
         }
        
         // On error the manifest is left unset, so LoadSceneAnync keeps waiting.
         if (readCache.error != null)
         {
             SetError(readCache.error);
             
             Debug.LogWarning(" InitializeManifest Error " + readCache.error);
             readCache.Dispose();
             yield break;
         }

        var request = readCache.assetBundle.LoadAssetAsync(assetBundleManifestName, typeof(AssetBundleManifest));
        // Polls each frame until the asynchronous asset load completes.
        while (request == null || !request.isDone  )
         {
             yield return null;
         }

         if (request.asset as AssetBundleManifest == null )
         {
             Debug.LogError("Menifest not foung in " + readCache.assetBundle.name);
         }
         
        // The result is assigned even when the cast gives null, after the error above has been
        // logged.
        AssetBundleManager.AssetBundleManifestObject  = request.asset as AssetBundleManifest;
        readCache.Dispose();
    }
}
