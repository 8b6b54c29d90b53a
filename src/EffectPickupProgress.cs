/*
 * Shows a radial progress indicator at a world point's screen position, fills it over a given
 * number of seconds, then runs a callback. Init stops a running fill before it starts a new one,
 * so only one pickup runs at a time.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class PuckupProgressArgs:IEffect2DArgs
{
	public Vector3 WorldPosition;
    public float Time;
    public Action Callback;

    public string Name
    {
        get { return "Puckup progress effect"; }
    }
}
public class EffectPickupProgress : MonoBehaviour {

	[SerializeField]
	private Image pickupIndicator;
	[SerializeField]
	private RectTransform _canvRect;

	bool _inProgress;
	IEnumerator pickup;

	PuckupProgressArgs _args;

	// Use this for initialization
	public void Init (IEffect2DArgs args) {
		if(_inProgress)
		{
			StopCoroutine(pickup);
			pickup = null;
		}
		_inProgress = true;
		_args = (PuckupProgressArgs)args;

		pickup = Pickup();
		StartCoroutine(pickup);
	}

	private IEnumerator Pickup()
	{
		pickupIndicator.gameObject.SetActive(true);
		var viewPos = (Vector2)SettingsController.Instance.GetNPCamera().WorldToViewportPoint(_args.WorldPosition);
		
		// Viewport coordinates times canvas size give canvas units, and lossyScale converts them
		// to world space for transform.position. For example, viewport 0.5 on an 800-wide canvas
		// at scale 1 gives x 400.
		var canvasPos = new Vector2(_canvRect.sizeDelta.x  * viewPos.x * _canvRect.lossyScale.x, _canvRect.sizeDelta.y * viewPos.y*_canvRect.lossyScale.y);
		pickupIndicator.transform.position = canvasPos;
		// Each frame adds deltaTime/Time. With Time 2 at 60 fps that is about 0.0083, so the fill
		// ends after about 120 frames.
		for(float i = 0; i < 1; i += Time.deltaTime / _args.Time){
			pickupIndicator.fillAmount = i;
			yield return null;
		}
		pickupIndicator.gameObject.SetActive(false);
		// Cleared before the callback runs, so a pickup that the callback starts with Init keeps
		// its own flag and handle.
		_inProgress = false;
		pickup = null;
		if (_args.Callback != null) {
			_args.Callback ();
		}
	}
}
