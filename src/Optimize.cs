using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs in the editor too; ticking O unloads unused assets once, then clears itself.
/// </summary>
[ExecuteInEditMode]
public class Optimize : MonoBehaviour
{
    [SerializeField]
    private bool O;
	void Update() {
        if (O)
        {
            O = false;
            Resources.UnloadUnusedAssets();
        }
    }
}
