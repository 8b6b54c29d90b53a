using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggle sprite swap.
/// </summary>
public class ToggleSpriteSwap : MonoBehaviour {
	/// <summary>
	/// The tergetGraphic.
	/// </summary>
	[SerializeField]
	private Image tergetGraphic;

	/// <summary>
	/// The on.
	/// </summary>
	[SerializeField]
	private Sprite on;

	/// <summary>
	/// The off.
	/// </summary>
	[SerializeField]
	private Sprite off;

	/// <summary>
	/// Sets the sprite.
	/// </summary>
	/// <param name="toggle">Toggle.</param>
	public void SetSprite(Toggle toggle) {
		// Shows the on sprite when the toggle is on and the off sprite otherwise; both serialized
		// fields must be assigned.
		tergetGraphic.sprite = toggle.isOn ? on : off;
	}
}
