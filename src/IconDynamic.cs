/*
 * Animates a pooled icon sprite from a canvas viewport point to a target's anchored position while
 * shrinking it from scale 1 to _scaleFinish, then raises Arrived once. It doesn't remove itself;
 * it sets _enable false, so a later Init can reuse the same component from the pool. It advances
 * on scaled Time.deltaTime, so it pauses when timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

class IconDynamic : MonoBehaviour
{
	[SerializeField]
	private Image _img;
	
	float _duration;

    Vector2 _start;

    Vector2 _finish;

    AnimationCurve _speed;

	float _scaleFinish;

	float _time;

    bool _enable;

    public Action<GameObject> Arrived;

	public void Init(Effect2DMoveIconArgs args, RectTransform dest, AnimationCurve speed, Canvas canv , float duration, float scaleFinish)
	{
		_img.sprite = args.Icon;

        var sizeDelta = canv.GetComponent<RectTransform>().sizeDelta;
        _start = new Vector2(args.ViewportPosition.x * sizeDelta.x, args.ViewportPosition.y * sizeDelta.y);
        _finish = dest.anchoredPosition;

        _scaleFinish = scaleFinish;
        _duration = duration;

        _speed = speed;
        _time = 0;

        _enable = true;

        (transform as RectTransform).anchoredPosition = _start;
    } 
	
	// Update is called once per frame
	void Update ()
	{
        if (!_enable)
            return;

		if (_time >= _duration)
		{
            if (Arrived != null)
                Arrived.Invoke(this.gameObject);

            _enable = false;
		}
		else
		{
			var rectTransform = transform as RectTransform;

            var percent = _speed.Evaluate(_time/_duration);
			// With _scaleFinish 0.4, percent 0.5 gives 0.5*0.6+0.4 = 0.7.
			var scale = (1 - percent) * (1 - _scaleFinish) + _scaleFinish;

			rectTransform.anchoredPosition = Vector2.Lerp(_start, _finish, percent);
			rectTransform.localScale = Vector3.one * scale;
			_time += Time.deltaTime;

		}
	}

    void OnDestroy()
    {
        Arrived = null;

    }
}
