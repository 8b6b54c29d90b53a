/*
 * Enables the assigned Behaviour once, delay seconds after Start, by calling Activate through
 * Invoke by its name.
 */
using UnityEngine;

public class DelayActivate : MonoBehaviour {

	[SerializeField]
	private float delay;
	[SerializeField]
	private Behaviour beh;

	void Start ()
	{
		Invoke ("Activate", delay);
	}

	void Activate()
	{
		beh.enabled = true;
	}
}
