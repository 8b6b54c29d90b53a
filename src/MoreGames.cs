/*
 * Sets up the main menu. On wake it clears the pending level name and shows the tutorial button
 * only if a "Tutorial" preference exists. It also shows or hides the rate panel whenever any code
 * raises the static showRate event, but only while this component is enabled.
 */
using UnityEngine;
using GALMEZA.Patterns;

public class MoreGames : MonoBehaviour
{
	[SerializeField]
	GameObject tutorialButton;

	[SerializeField]
	GameObject rateUsPanel;

	public static event BoolHandler showRate;

	void Awake(){

		MySingleton.levelToload = string.Empty;

		if (PlayerPrefs.HasKey ("Tutorial")) {
			tutorialButton.SetActive (true);
		}else{
			tutorialButton.SetActive (false);
		}
	}

	/// <summary>
	/// Other code calls this without a reference to the menu. When no enabled instance is
	/// subscribed, the event is null and nothing happens.
	/// </summary>
	public static void ShowRateUs(bool state){
		if(showRate != null){
			showRate(state);
		}
	}

	void OnEnable(){
		showRate += ShowRatePanel;
	}

	void OnDisable(){
		showRate -= ShowRatePanel;
	}

	void ShowRatePanel(bool state){
		rateUsPanel.SetActive (state);
	}

	/// <summary>
	/// Stores 1 under "ShowRateUs" by default, which stops MySingleton.Awake from requesting the
	/// rate panel again.
	/// </summary>
	public void SetInt(string name = "ShowRateUs"){
		PlayerPrefs.SetInt (name, 1);
	}

	public void OpenURL(string url){
		Application.OpenURL (url);
	}

	public void ExitButton(){
		Application.Quit ();
	}
}
