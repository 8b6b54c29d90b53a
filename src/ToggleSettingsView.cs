using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggle settings view.
/// </summary>
[RequireComponent(typeof(Toggle))]
[RequireComponent(typeof(ToggleSpriteSwap))]
public class ToggleSettingsView : MonoBehaviour {
	private Toggle toggleComponent;
	private ToggleSpriteSwap toggleSpriteSwap;

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="ToggleSettingsView"/> is on.
	/// </summary>
	/// <value><c>true</c> if this instance is on; otherwise, <c>false</c>.</value>
	public bool IsOn {
		// Fetches the components lazily, so the setter works even when called before Awake or
		// Start has run.
		set {
			if (!toggleComponent) {
				toggleComponent = GetComponent<Toggle> ();
			}
			if (!toggleSpriteSwap) {
				toggleSpriteSwap = GetComponent<ToggleSpriteSwap> ();
			}
			// Setting isOn first lets SetSprite read the new state, so the picture always matches
			// the toggle.
			toggleComponent.isOn = value;
			toggleSpriteSwap.SetSprite(toggleComponent);
		}
	}

}
