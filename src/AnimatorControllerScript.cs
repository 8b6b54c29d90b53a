using UnityEngine;

/// <summary>
/// Script to set animation field value.
/// </summary>
public class AnimatorControllerScript : MonoBehaviour {
    [SerializeField]
    private Animator anim;

    [SerializeField]
    private string fieldName;

    /// <summary>
    /// Set animation field value.
    /// </summary>
    /// <param name="value"></param>
    public void SetValue(bool value) {
        // fieldName must match a bool parameter of the controller used by anim.
        anim.SetBool(fieldName, value);
    }
}
