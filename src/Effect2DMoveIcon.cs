/*
 * Starts fly-to-target animations on a canvas. Init with effect args spawns a pooled icon, drives
 * it with IconDynamic and despawns it on arrival. Init with a GameObject attaches or reuses a
 * ButtonDynamic on that object. Both use linear 0-to-1 curves, so position follows elapsed time
 * directly.
 */
using UnityEngine;

public class Effect2DMoveIconArgs : IEffect2DArgs
{
    public Vector2 ViewportPosition;
    public Sprite Icon;

    public string Name
    {
        get { return "Move Icon";}
    }
}
public class Effect2DMove{
	public Vector2 ViewportPosition;
	public GameObject Icon;
}

public class Effect2DMoveIcon : MonoBehaviour {
	[SerializeField]
	private RectTransform destination;

    [SerializeField]
    private Canvas canvas;
    private AnimationCurve speed = new AnimationCurve(new Keyframe(0.0f, 0.0f), new Keyframe(1.0f, 1.0f));
    private AnimationCurve speedButton = new AnimationCurve(new Keyframe(0.0f, 0.0f), new Keyframe(1.0f, 1.0f));

	[SerializeField]
	float Duration = 1;

	[SerializeField]
	float ScaleFinish = 0.4f;

    public void Init(IEffect2DArgs args, GameObject prefab)
    {
        var go = SmartPool.Instance.Spawn(prefab, canvas.GetComponent<RectTransform>(), Vector3.one);
        var icon = go.GetComponent<IconDynamic>();
        icon.Arrived += OnIconArrived;

        // args must be an Effect2DMoveIconArgs, or the cast throws InvalidCastException.
        icon.Init((Effect2DMoveIconArgs)args, destination, speed, canvas, Duration, ScaleFinish);
    }
    private void OnIconArrived(GameObject go)
    {
        SmartPool.Instance.Despawn(go);
    }

	public void Init(GameObject go, Vector2 ViewportPosition, RectTransform destination, float scaleStart, float scaleFinish){
		var butDyn = go.GetComponent<ButtonDynamic>();
		if (butDyn == null)
			butDyn = go.AddComponent<ButtonDynamic>();
		// Duration is fixed at 3 seconds here. ButtonDynamic removes itself on arrival, so the
		// next call adds a fresh one.
		butDyn.Init(go, ViewportPosition, destination, speedButton, canvas, 3, scaleStart, scaleFinish);
	}
}
