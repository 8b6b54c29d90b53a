/*
 * Save-slot button bound to one save number: it hides itself when that slot's file is missing,
 * shows the stored save time, and loads or deletes that save.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadSlot : MonoBehaviour
{
	
	[SerializeField]
	private int saveID;
	[SerializeField]
	private Text dataText;
	
	void OnEnable ()
	{
		Debug.Log (SaveController.GetPath () + "OnEnable");
		// The file name is the save path plus SaveSlot and the number, e.g. saveID 2 gives
		// SaveSlot2.
		if (System.IO.File.Exists(SaveController.GetPath () + "SaveSlot" + saveID.ToString ()))
		{
			Debug.Log (SaveController.GetPath () + "SaveSlot" + saveID.ToString ());
			gameObject.SetActive (true);
			dataText.text = SaveController.GetString ("SaveTime", saveID);
		}
		else
			gameObject.SetActive (false);
	}
	public void Loading ()
	{
		MySingleton.saveID = saveID;
		MySingleton.isNewGame = false;
		LevelLoader.LoadLevel ("GameScene");
	}
	public void Delete ()
	{
		System.IO.File.Delete (SaveController.GetPath () + "SaveSlot" + saveID.ToString ());
		gameObject.SetActive (false);
	}
}
