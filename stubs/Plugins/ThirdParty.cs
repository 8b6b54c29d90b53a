using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) { return 0; }
        public static bool GetButton(string buttonName) { return false; }
        public static bool GetButtonDown(string buttonName) { return false; }
        public static bool GetButtonUp(string buttonName) { return false; }
    }
}
namespace RootMotion
{
    public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        public static T instance { get { return null; } }
    }
}

namespace RootMotion.FinalIK
{
    public class IKEffector { public float positionWeight; public float rotationWeight; }
    public class IKSolverFullBodyBiped { public IKEffector leftHandEffector { get { return null; } } public IKEffector rightHandEffector { get { return null; } } }
    public class FullBodyBipedIK : MonoBehaviour { public IKSolverFullBodyBiped solver; }
}
namespace SmartLocalization
{
    public class SmartCultureInfo { public string languageCode; }
    public class LanguageManager : MonoBehaviour
    {
        public static LanguageManager Instance { get { return null; } }
        public SmartCultureInfo CurrentlyLoadedCulture { get { return null; } }
        public bool IsCultureSupported(string languageCode) { return false; }
        public void ChangeLanguage(string languageCode) { }
        public List<string> GetKeysWithinCategory(string category) { return null; }
        public string GetTextValue(string key) { return null; }
    }
}
namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed();
    }
}
namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int SKIPPABLE_VIDEO = 2;
        public const int REWARDED_VIDEO = 128;
        public static void initialize(string appKey, int adTypes) { }
        public static void setTesting(bool test) { }
        public static void setLogging(bool logging) { }
        public static void confirm(int adTypes) { }
        public static void cache(int adTypes) { }
        public static bool isLoaded(int adTypes) { return false; }
        public static bool show(int adTypes) { return false; }
        public static void setRewardedVideoCallbacks(AppodealAds.Unity.Common.IRewardedVideoAdListener listener) { }
    }
}
namespace SA.Analytics.Google
{
    public class GoogleAnalyticsClient { public void SendEventHit(string category, string action, string label, int value, bool nonInteraction) { } }
    public static class Manager { public static GoogleAnalyticsClient Client { get { return null; } } }
}
namespace SA.Common.Extensions
{
    public static class TextureExtensions { public static Sprite ToSprite(this Texture2D texture) { return null; } }
}
public class UM_InAppProduct
{
    public string id { get { return null; } }
    public string DisplayName { get { return null; } }
    public string Description { get { return null; } }
    public string LocalizedPrice { get { return null; } }
    public Texture2D Texture { get { return null; } }
}
public class UM_PurchaseResult { public bool isSuccess; public UM_InAppProduct product; }
public class UM_BillingClient
{
    public event Action<UM_PurchaseResult> OnPurchaseFinished;
    public void Purchase(string productId) { }
}
public static class UM_InAppPurchaseManager { public static UM_BillingClient Client { get { return null; } } }
public static class UM_ExampleStatusBar { public static string text { get; set; } }
public class TOD_CycleParameters { public float Hour; public int Day; }
public class TOD_Sky : MonoBehaviour
{
    public static TOD_Sky Instance { get { return null; } }
    public TOD_CycleParameters Cycle;
}
public class AQUAS_Reflection : MonoBehaviour { }
namespace UnityStandardAssets.ImageEffects { public class BlurOptimized : MonoBehaviour { } }


namespace AssetBundles
{
    public abstract class AssetBundleLoadOperation : IEnumerator
    {
        public object Current { get { return null; } }
        public bool MoveNext() { return false; }
        public void Reset() { }
    }
    public class AssetBundleManager : MonoBehaviour
    {
        public static Action<string, WWW> DownloadingAsset;
        public static bool atleastOne;
        public static string BaseDownloadingURL { get; set; }
        public static AssetBundleManifest AssetBundleManifestObject { get; set; }
        public static void SetSourceAssetBundleURL(string absolutePath) { }
        public static void LoadAssetBundle(string assetBundleName, bool isLoadingAssetBundleManifest) { }
        public static AssetBundleLoadOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive) { return null; }
    }
}
namespace RootMotion.Demos { internal static class NamespaceMarker { } }
namespace VacuumShaders.MeshMaterializer { internal static class NamespaceMarker { } }
namespace Irurueta { internal static class NamespaceMarker { } }
namespace UnityEngine.Playables { internal static class NamespaceMarker { } }
