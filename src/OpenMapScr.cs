using UnityEngine;
using UnityEngine.SceneManagement;

public class OpenMapScr : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OpenMap()
	{
		// Additive loading keeps the current scene running underneath the map.
		SceneManager.LoadScene("MapScene", LoadSceneMode.Additive);

	}
	/// <summary>
	/// Unloads by name, so it assumes MapScene was loaded through OpenMap.
	/// </summary>
	public void CloseMap()
	{
		SceneManager.UnloadScene("MapScene");
	}
}
