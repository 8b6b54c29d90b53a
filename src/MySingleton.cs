/*
 * Keeps global flags and per-session static state, and gives lazy access to one persistent
 * instance. On wake it marks the first launch and sends an analytics event for it. On later
 * launches it asks the menu to show the rate panel until a "ShowRateUs" preference is stored. It
 * also sets LocationLoader.forceLow on devices with little memory, and switches quality when the
 * main menu loads.
 */
using UnityEngine;
using VacuumShaders.MeshMaterializer;
using UnityEngine.UI;


public class MySingleton : MonoBehaviour {

	
	
	public const int bundleVersion = 18;

	public const bool isPremium = false;
	public const bool isAmazon = false;
	public const bool isTest = false;
	public const bool isFly = false;
	public const bool isSkipTutorial = false;
	
	public const string FIRST_LAUNCH_KEY = "FirstLaunch";
	
	public static bool isCreative;
	
	
	public bool isGameOver;
	
	//cach optimzie
	private Transform playerTransform;
	private GameObject playerGameObject = null;
	
	
	//hud
	public static Image fillIndicator = null;
	
	//use for loading source script
	public static string levelToload = "";
	
	//use for light condition
	public bool isNight = false;
	
	//use for first person change color
	public bool isPlayerInside = false;
	
	public float senstitivity;
	private bool Shown;
	
	
	
	public static bool SkipCraft;
	
	//open game with loading or edit screen
	public static bool isLoadOnStart;
	
	//save and continue game
	
	[SerializeField]
	public static int saveID;
	
	
	[SerializeField]
	public static bool isNewGame;
	
	[SerializeField]
	public static bool isTutorial;
	
	
	private static MySingleton instance;
	public float masterVolume = 1.0f;
	private GoogleAnalyticsService _googleAnalytics;
	
	/// <summary>
	/// The service is created on first use, so the first analytics call in Awake builds it.
	/// </summary>
	public GoogleAnalyticsService googleAnalytics {
		get {
			return _googleAnalytics ?? (_googleAnalytics = new GoogleAnalyticsService());
		}
	}
	
	
	/// <summary>
	/// Looks for an existing component in the scene first, and creates a new "Singleton" object
	/// only when none is found. DontDestroyOnLoad is applied on every access.
	/// </summary>
	public static MySingleton Instance{
		get {

			if(instance == null)
				instance = FindObjectOfType<MySingleton>();
			
			if (instance == null)
			{
				GameObject go = new GameObject("Singleton");
				instance = go.AddComponent<MySingleton>();
				Debug.Log("[Creating Singleton].");
			}
			DontDestroyOnLoad(instance);
			return instance;
		}
	}
	
	void Awake(){
		
		// This runs before the first-launch key is written, so the panel is not requested on the
		// very first launch. The event only reaches a MoreGames that is enabled at this point.
		if (PlayerPrefs.HasKey (FIRST_LAUNCH_KEY) && !PlayerPrefs.HasKey ("ShowRateUs")) {
			MoreGames.ShowRateUs(true);
		}

		if (!PlayerPrefs.HasKey (FIRST_LAUNCH_KEY)) {
			Debug.LogWarning (FIRST_LAUNCH_KEY);
			PlayerPrefs.SetInt (FIRST_LAUNCH_KEY, 1);
			googleAnalytics.SendEvent("Default Category", FIRST_LAUNCH_KEY, FIRST_LAUNCH_KEY, 1);
		}
		
		
		AdsOnGameStart ();
		
		// systemMemorySize is reported in megabytes, so a device with 512 MB sets forceLow.
		if (SystemInfo.systemMemorySize < 600) {
			LocationLoader.forceLow = true;
			googleAnalytics.SendEvent("SettinsCore", "forceLow = true", "SystemInfo.systemMemorySize < 1000", 1);
			
		}
		
		
		
		
	}

	/// <summary>
	/// Quality level index 1 is applied each time the scene named "MainMenu" finishes loading.
	/// </summary>
	void OnLevelWasLoaded(int level){
		if (Application.loadedLevelName == "MainMenu") {
			QualitySettings.SetQualityLevel(1);
		}
	}
	
	public void AdsOnGameStart(){
	}

}
