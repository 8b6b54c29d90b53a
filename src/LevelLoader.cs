/*
 * Menu-side scene switching: every load goes through the loading scene with the target name kept
 * in MySingleton, and the new-game and load choices set the save flags first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{

	public static LevelLoader Instance;

    public void SetLow(bool state)
    {
        LocationLoader.forceLow = state;
    }

    public void SetCreativ(bool state)
    {
        MySingleton.isCreative = state;
    }

	void Awake ()
	{
		Instance = this;
	}

	public static void LoadLevel (string name)
	{
        MySingleton.levelToload = name;
		Application.LoadLevel ("loadingScene");
	}
	public void LoadLevel2(string name)
	{
		MySingleton.isNewGame = false;
		LoadLevel (name);
	}
	public void NewGame (string name)
	{
        // Until the Tutorial key exists in PlayerPrefs, a new game goes to TutorialEvolve instead
        // and the save flags are left unchanged.
        if (PlayerPrefs.HasKey("Tutorial"))
        {
            MySingleton.saveID = 0;
            MySingleton.isNewGame = true;
            LoadLevel(name);
        }
        else
            LoadLevel("TutorialEvolve");

	}
	public void ExitGame()
	{
		Application.Quit();
	}	
}
