/*
 * Keeps the player's survival stats and gold, and ticks them once per second. On each tick, hunger
 * and water drop, warmth moves with swimming, rain, night and nearby fires, and any stat that hits
 * zero costs one health. The UI bars are then refreshed through EventManager. Awake publishes the
 * singleton and starts ticking. Start waits one frame, raises playerStart, and stops ticking while
 * the tutorial scene is loaded. Gold is saved in PlayerPrefs, and fires are tracked through
 * trigger enter and exit.
 */
#region Using Directives
using PG.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using GameItems;
using GameEvents;
using System.Collections;
using System.Collections.Generic;
#endregion

public class PlayerStats : EnvironmentObject
{
	#region Fields

	public const string GOLD_KEY = "GOLD";
	public static PlayerStats instance;
	public Vector3 spawnPlace;
	
    [HeaderAttribute("Player Stats")]
	public static float maxHealth = 600.0f;
	public static float maxEat = 1500.0f;
	/// <summary>
	/// Static fields are set in text order, so maxHealth is 600 here; if dayLong were 600, maxWater
	/// would be 1200, and water_Level would start at half of that.
	/// </summary>
	public static float maxWater = SunController.dayLong * 3 - maxHealth;
	public static float maxWarmLevel = 1800.0f;
	public static float maxStamina = 300.0f;

	public float water_Level = (SunController.dayLong * 3 - maxHealth)/2f;
	public float stamina_Level = 150.0f;
	public float health_Level = 600.0f;
	public float eat_Level = 800.0f;
	public float warm_Level = 900.0f;
	public static string firePlaceTag = "FirePlace";
	public static string playerTag = "Player";

	public float fishEdu = 1f;

	private readonly string[] _coldMsgs = new string[] {
        "I feel so cold!"
    }
	;

	private readonly string[] _hotMsgs = new string[] {
        "It's so hot!"
    }
	;

	private readonly string[] _eatMsgs = new string[] {
        "Im so hungry"
    }
	;

	private readonly string[] _waterMsgs = new string[] {
        "I need some water"
    }
	;

	List<GameFire> nearFire = new List<GameFire>();

	[HeaderAttribute("Player Gold")]
	protected byte[] byteGoldValue;
	bool _isFireNear, _isSwiming;
	IEnumerator damageIndicator;
	#endregion


	#region Singleton
	float _addSpeed;
	float tickRate = 1.0f;
	Vector3 position;
	float time;

	/// <summary>
	/// Gold is held as the 4-byte BitConverter form of an int; a null array reads as 0.
	/// </summary>
	public int goldValue
    {
        get
        {
            if (byteGoldValue == null) byteGoldValue = System.BitConverter.GetBytes(0);
            return System.BitConverter.ToInt32(byteGoldValue, 0);
        }

        set
        {
            byteGoldValue = System.BitConverter.GetBytes(value);
        }
    }

	public static event System.Action playerStart;
	/// <summary>
	/// Needs instance, which Awake sets; it records the current position as the respawn point
	/// before raising the event.
	/// </summary>
	public static void PlayerStart(){
		if (playerStart == null) {
			Debug.LogError("playerStart == null");
			return;
		}
		instance.spawnPlace = instance.transform.position;
		playerStart();
	}
	public void OnApplicationPause(bool state){
		position = transform.position;
		Debug.Log(string.Format("Pause {0} ][ Position {1}", state, position));
	}
	public static event System.Action playerUpdate;
	public static void PlayerUpdate(){
		if (playerUpdate == null) {
			Debug.LogError("playerUpdate == null");
			return;
		}
		playerUpdate();
	}

	void Update()
	{
		PlayerUpdate();
		if (!isStatsTick)
			return;
		// PlayerUpdate above fires every frame, but the stats below change at most once every
		// tickRate seconds.
		if (time + tickRate > Time.time)
			return;
		time = Time.time;
		
		health_Level = health_Level > maxHealth ? maxHealth : health_Level;
		// Clamping happens before the decrement, so an empty stat ends the tick at -1, is clamped
		// back to 0 on the next tick, and keeps dealing one damage each tick.
		eat_Level = eat_Level > maxEat ? maxEat : eat_Level < 0 ? 0 : eat_Level;
		water_Level = water_Level > maxWater ? maxWater : water_Level < 0 ? 0 : water_Level;
		eat_Level--;
		water_Level--;

		if (_isSwiming)
			warm_Level -= 2;
		if (!MySingleton.Instance.isPlayerInside && RainScript.Instance.isRain)
			warm_Level -= 2;
		// Example: at night while swimming, with a burning fire near and warmth at 1000, the
		// change is -2 - 1 + 5, giving 1002; the fire bonus applies only below 1350, which is 75%
		// of the maximum.
		warm_Level += SunController.isNight() ? -1 : 1;
		if (_isFireNear && warm_Level < maxWarmLevel - maxWarmLevel * 0.25f)
			warm_Level += 5;

		if (eat_Level <= 0)
		{
			EventManager.Instance.SetTip(_eatMsgs[0]);
			GetDamage(1);
		}

		if (water_Level <= 0)
		{
			EventManager.Instance.SetTip(_waterMsgs[0]);
			GetDamage(1);
		}

		if (warm_Level <= 0)
		{
			warm_Level = 0;
			EventManager.Instance.SetTip(_coldMsgs[0]);
			GetDamage(1);
		}

		UpdateBars();
		// The heal button shows at 20% health, which is 120 of 600.
		InterfaceController.Instance.SetActiveHealButton(health_Level <= maxHealth * 0.2f);
		if (health_Level <= 0)
		{
			SaveController.instance.GameOver(true);
		}
	}
    
	void Awake()
	{
		instance = this;
		StartStatsTick();
		// Creates an enumerator up front so the first IndicateDamage has something to pass to
		// StopCoroutine.
		damageIndicator = indicateDamage();
	}

	IEnumerator Start()
	{
		// Waits one frame so that other objects' Start methods run before playerStart is raised.
		yield return (null);
		PlayerStart();
		// This is an assignment, not a comparison: it stores whether the tutorial scene is loaded,
		// and it stops the stats tick that Awake started in the tutorial, and starts it outside.
		if (MySingleton.isTutorial = SceneManager.GetSceneByName("TutorialEvolve").isLoaded){ StopStatsTick(); }
		else StartStatsTick();

        if (PlayerPrefs.HasKey(GOLD_KEY))
            AddGold(0);
	}

	public void StartStatsTick() {
		isStatsTick = true;
	}
	public void StopStatsTick() {
		isStatsTick = false;
	}

	#endregion

	#region Save&Load
	public void LoadWaterValue(int waterLevel)
	{
		water_Level = waterLevel;
	}
	#endregion

	#region Events
	public override void OnEnable()
	{
		EventManager.Instance.onEat += Eating;
		EventManager.Instance.addGold += AddGold;
        UserControl.onSetSwim += SetSwim;
	}
	void OnDisable()
	{
        UserControl.onSetSwim -= SetSwim;
        EventManager.Instance.onEat -= Eating;
        EventManager.Instance.addGold -= AddGold;
	}

    void SetSwim (bool state)
	{
        _isSwiming = state;
    }

	void Eating(int id)
	{
		Debug.LogWarning("Eating " + id);
		ItemData _itemData = DataService.GetItemData(id);
		// Nothing is clamped here: eat and water are bounded on the next tick, and health on the
		// next tick or in GetDamage.
		eat_Level += _itemData.eatScores;
		health_Level += _itemData.healthScores;
		water_Level += _itemData.waterScores;
		InventoryDB.inventoryDB.RemoveItem(id, 1);
	}
	bool isStatsTick = false;
	#endregion

	#region GoldControl
	public void AddGold(int val)
	{
		// PlayerPrefs holds the authoritative total: a stored 50 plus val 10 gives 60; a missing
		// key reads as 0.
		goldValue = PlayerPrefs.GetInt(GOLD_KEY) + val;
		PlayerPrefs.SetInt(GOLD_KEY, goldValue);
		EventManager.Instance.OnFinishAddingGold(goldValue);
		MySingleton.Instance.googleAnalytics.SendEvent("Cloud Gold Total", goldValue.ToString(), "GoldValue", 1);
	}
	#endregion

	#region StatsControl
	public void SetDefaultPosition()
	{
		transform.position = spawnPlace;
	}
	public void SetDefaultStats()
	{
   		goldValue = 0;
     	health_Level = maxHealth;
      	warm_Level = maxWarmLevel / 2;
     	eat_Level = maxEat;
     	water_Level = maxWater / 2;
     	UpdateBars();
	}
    
	public void SetMaxStats()
	{
		goldValue = 0;
		health_Level = maxHealth;
		warm_Level = maxWarmLevel;
		eat_Level = maxEat;
		water_Level = maxWater;
		UpdateBars();
	}

	public void HealUp()
	{
		health_Level += maxHealth / 2;
	}
	#endregion

	#region FireHeal
    
	void OnTriggerEnter(Collider collider)
	{
		if (collider.CompareTag(firePlaceTag))
		{
			GameFire fire = collider.GetComponent<GameFire>();
			if (!fire)
				fire = collider.GetComponentInParent<GameFire>();
			// Entering can only switch _isFireNear from false to true.
			nearFire.Add(fire);
			if (!_isFireNear)
				_isFireNear = fire.IsFire();
			fire.SetIndicatorActive(true);
		}
	}

	void OnTriggerExit(Collider collider)
	{
		if (collider.CompareTag(firePlaceTag))
		{
			GameFire fire = collider.GetComponent<GameFire>();
			if (!fire)
				fire = collider.GetComponentInParent<GameFire>();
			
			fire.SetIndicatorActive(false);
			// List.Remove drops a single entry, so a fire entered through two colliders stays
			// listed until both have been exited.
			nearFire.Remove(fire);
			_isFireNear = false;
			// Rebuilds the flag so that it is true when any remaining fire is burning.
			foreach (var c in nearFire)
			{
				if (!_isFireNear)
					_isFireNear = c.IsFire();
				if (c.IsFire())
					break;
			}
		}

	}

	#endregion

	#region Damage
	public void IndicateDamage()
	{
		StopCoroutine(damageIndicator);
		damageIndicator = indicateDamage();
		StartCoroutine(damageIndicator);
	}
	public IEnumerator indicateDamage()
	{
		InterfaceController.Instance.damageIndicator.enabled = true;
		for (float i = 0.0f; i < 1.0f; i += Time.deltaTime)
		{
			yield return (null);
			// Color.red minus Color.black is (1, 0, 0, 0), so the overlay fades from solid red to
			// transparent over about one second of frames.
			InterfaceController.Instance.damageIndicator.color = Color.Lerp(Color.red, Color.red - Color.black, i);
		}
        
		InterfaceController.Instance.damageIndicator.enabled = false;
	}

	public override void GetDamage(int damage)
	{
		if (damage > 0)
			IndicateDamage();

		// Negative damage heals without showing the indicator and is capped: -50 at 580 health
		// gives 630, which is cut to 600.
		health_Level -= damage;
		if (health_Level > maxHealth)
		{
			health_Level = maxHealth;
		}

		EventManager.Instance.UpdateInterfaceHealth(health_Level / maxHealth);
	}
	#endregion

	#region Interface
	private void UpdateBars()
	{
		EventManager.Instance.UpdateInterfaceEat(eat_Level/maxEat);
		EventManager.Instance.UpdateInterfaceHealth(health_Level/maxHealth);
		EventManager.Instance.UpdateInterfaceTemperature(warm_Level/maxWarmLevel);
		EventManager.Instance.UpdateInterfaceWater(water_Level/maxWater);
	}
	#endregion
}
