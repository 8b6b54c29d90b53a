using UnityEngine;

public class LoadAdditiveAtStart : MonoBehaviour {

	/// <summary>
	/// Scene loaded on top of the current one when this object starts.
	/// </summary>
	[SerializeField]
	private string Name;
	// Use this for initialization
	void Start ()
	{
			Application.LoadLevelAdditive (Name);	
	}

}
