using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using GameEvents;
using GameItems;
using UnityEngine;

/// <summary>
/// Service for advertise data
/// </summary>
public class AdvertiseService : MonoBehaviour, IRewardedVideoAdListener {
    /// <summary>
    /// Instance.
    /// </summary>
    public static AdvertiseService Instance;

    /// <summary>
    /// Boolean property that returns true if ads run in test mode.
    /// </summary>
    public bool isTest;

    /// <summary>
    /// Boolean property for enabling cache.
    /// </summary>
    public bool precache;

    /// <summary>
    /// Boolean property for don't destroy object.
    /// </summary>
    public bool dontDestoy;

    private const string appKey = "YOUR_APPODEAL_APP_KEY";

    /// <summary>
    /// Unity callback to initialize
    /// </summary>
    private void Awake() {
        // The most recently awakened copy becomes Instance; a second copy silently replaces the
        // first.
        Instance = this;
    }

    /// <summary>
    /// Unity callback to initialize.
    /// </summary>
    private void Start() {
        // isTest and precache are read only here, once per component, so changing them afterwards
        // has no effect on the SDK.
        Initialize();
    }

    /// <summary>
    /// Scenes where ads will be launched.
    /// </summary>
    private string[] adsLevels = new[] {
        "GameScene",
        "TutorialEvolve"
    };

    /// <summary>
    /// Unity callback
    /// </summary>
    /// <param name="level"></param>
    private void OnLevelWasLoaded(int level) {
        // Each name that matches the loaded scene triggers one request; the cooldown in
        // ShowSkipableAds still decides whether anything is shown.
        foreach (var l in adsLevels) {
            if (l == Application.loadedLevelName) {
                ShowSkipableAds();
            }
        }
    }

    /// <summary>
    /// responsible for initializing advertisers
    /// </summary>
    private void Initialize() {
        // Testing, logging and the skippable-video confirm are set before initialize so they are
        // in place when the SDK starts.
        Appodeal.setTesting(isTest); //true - если вы хотите протестить рекламу
        Appodeal.setLogging(true);
        Appodeal.confirm(Appodeal.SKIPPABLE_VIDEO);
        Appodeal.initialize(appKey, Appodeal.REWARDED_VIDEO | Appodeal.INTERSTITIAL | Appodeal.SKIPPABLE_VIDEO);
        // Registered right after initialize so rewarded results reach onRewardedVideoFinished on
        // this object.
        Appodeal.setRewardedVideoCallbacks(this);
        // Without precache, nothing here asks the SDK to cache ads.
        if (precache)
            Appodeal.cache(Appodeal.REWARDED_VIDEO | Appodeal.INTERSTITIAL | Appodeal.SKIPPABLE_VIDEO);
    }

    /// <summary>
    /// Show non skipable ads
    /// </summary>
    public static void ShowNonSkipableAds() {
        // rewartId is left as it is here, so the finish callback acts on whatever id it already
        // holds; the starting value of -1 matches no case and grants nothing.
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)) {
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
    }

    /// <summary>
    /// Show skipable ads
    /// </summary>
    public static void ShowSkipableAds() {
        Debug.Log("Show SkipableAds");
        // Example: with timer 30 and adsCooldown 10, a call at 35 returns and a call at 40.5 goes
        // on. timer starts at 0, so calls in the first 10 seconds of play return.
        if (timer + adsCooldown > Time.time)
            return;
        // The cooldown restarts before the load check, so a call that finds no ad loaded still
        // blocks the next 10 seconds.
        timer = Time.time;
        if (!Appodeal.isLoaded(Appodeal.INTERSTITIAL | Appodeal.SKIPPABLE_VIDEO))
            return;

        Appodeal.show(Appodeal.INTERSTITIAL | Appodeal.SKIPPABLE_VIDEO);
        Appodeal.show(Appodeal.INTERSTITIAL);
        Appodeal.show(Appodeal.INTERSTITIAL);
    }

    /// <summary>
    /// Id of the current video ad
    /// </summary>
    public static int rewartId = -1;

    /// <summary>
    /// Interval between show ad in seconds.
    /// </summary>
    public static float adsCooldown = 10;

    /// <summary>
    /// Timer.
    /// </summary>
    public static float timer;

    /// <summary>
    /// Advertise restore player (in new realization is not used).
    /// </summary>
    public void RestorePlayer() {
    }

    /// <summary>
    /// If were in creative mode the game initiates default procedures.
    /// </summary>
    /// <param name="id">id of the current sction</param>
    /// <returns></returns>
    private bool Checkcreative(int id) {
        // Creative mode grants the reward at once, without an ad. Id 1 (gold) has no case here, so
        // it grants nothing yet still counts as handled.
        if (MySingleton.isCreative) {
            switch (id) {
                case 2:
                    PlayerStats.instance.HealUp();
                    break;
                case 3:
                    CraftManager.instance.Skip();
                    break;
                case 4:
                    CraftManager.instance.ForceCraft();
                    break;
                case 5:
                    PlayerStats.instance.SetDefaultStats();
                    PlayerStats.instance.SetDefaultPosition();
                    SaveController.instance.GameOver(false);
                    break;
            }
        }
        // True for every id whenever creative mode is on, so ShowRewardedVideo never shows an ad
        // in that mode.
        return MySingleton.isCreative;
    }

    /// <summary>
    /// Show video ad.
    /// </summary>
    /// <param name="id">id of the current action</param>
    public void ShowRewardedVideo(int id) {
        if (Checkcreative(id))
            return;
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)) {
            // Set only when an ad is actually shown; onRewardedVideoFinished reads it to pick the
            // reward.
            rewartId = id;
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        } else {
            // Nothing is granted when no rewarded video is loaded; the player only sees the error
            // dialog.
            ErrorDialog.Instance.SetError(ErrorDialog.ErrorType.RewardNotReady,
                ErrorDialog.ActionType.onlyCansel);
        }
    }

    /// <summary>
    /// Callback which called when ad is loaded.
    /// </summary>
    public void onRewardedVideoLoaded() {
    }

    /// <summary>
    /// Callback which called when ad is failed to load.
    /// </summary>
    public void onRewardedVideoFailedToLoad() {
    }

    /// <summary>
    /// Callback which called when ad was shown.
    /// </summary>
    public void onRewardedVideoShown() {
    }

    /// <summary>
    /// Callback which called when ad is finished.
    /// Give reward for the watching.
    /// </summary>
    /// <param name="amount">amount of reward</param>
    /// <param name="name">name of the ad</param>
    public void onRewardedVideoFinished(int amount, string name) {
        // Sent before the reward switch, so every finish is reported, including ids that grant
        // nothing.
        MySingleton.Instance.googleAnalytics.SendEvent("Default Category", "onRewardedVideoFinished " + rewartId, "RewardedAds", 1);
        // Cases 2 to 5 must stay in step with Checkcreative. rewartId is not reset afterwards, so
        // a later finish without a new id repeats this reward.
        switch (rewartId) {
            case 1:
                EventManager.Instance.AddGold(5);
                break;
            case 2:
                PlayerStats.instance.HealUp();
                break;
            case 3:
                CraftManager.instance.Skip();
                break;
            case 4:
                CraftManager.instance.ForceCraft();
                break;
            case 5:
                PlayerStats.instance.SetDefaultStats();
                PlayerStats.instance.SetDefaultPosition();
                SaveController.instance.GameOver(false);
                break;
        }
    }

    /// <summary>
    /// Callback which called when ad is closed.
    /// </summary>
    public void onRewardedVideoClosed() {
    }
}
