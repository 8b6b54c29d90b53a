/*
 * Moves and rescales a UI object from a canvas viewport point to a target's anchored position,
 * then raises Arrived and removes itself. Init must run first; Update then advances on unscaled
 * time, so the motion continues while Time.timeScale is 0.
 */
using UnityEngine;
using System;
using GameItems;

class ButtonDynamic : MonoBehaviour
{
	float _scaleStart = 1;
	float _scaleFinish;

	float _duration;

	Vector2 _start;
	Vector2 _finish;
	AnimationCurve _speed;

	float _time;

	public Action<GameObject> Arrived;


	public void Init(GameObject go, Vector2 viewportPosition, RectTransform destination, AnimationCurve speed, Canvas canv, float duration, float scaleStart, float scaleFinish)
	{
		_scaleStart = scaleStart;


		var sizeDelta = canv.GetComponent<RectTransform>().sizeDelta;
		_start = new Vector2(viewportPosition.x * sizeDelta.x, viewportPosition.y * sizeDelta.y);
		_finish = destination.anchoredPosition;
		
		_scaleFinish = scaleFinish;
		_duration = duration;
		
		_speed = speed;
		_time = 0;

		(transform as RectTransform).anchoredPosition = _start;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Destroy(this) removes only this component, so the GameObject stays where it landed.
		if (_time >= _duration)
		{
			if (Arrived != null)
				Arrived.Invoke(this.gameObject);

			
			Destroy(this);
			
		}
		else
		{
			var rectTransform = transform as RectTransform;
			
			var percent = _speed.Evaluate(_time/_duration);
			// Scale runs from _scaleStart at percent 0 to _scaleFinish at percent 1. With 3 and 1,
			// percent 0.5 gives 0.5*2+1 = 2.
			var scale = (1 - percent) * (_scaleStart - _scaleFinish) + _scaleFinish;
			
			rectTransform.anchoredPosition = Vector2.Lerp(_start, _finish, percent);
			rectTransform.localScale = Vector3.one * scale;
			_time += Time.unscaledDeltaTime;

		}
	}

	void OnDestroy()
	{
		Arrived = null;

	}
}
