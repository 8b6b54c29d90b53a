/*
 * Gives the object a random rotation each time it is enabled, including in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RandomizeRotation : MonoBehaviour {

    [SerializeField]
    Vector3 maxAngles;
    [SerializeField]
    Vector3 multiAngle;

	void OnEnable () {
		// Each axis gets an angle from 0 to its maxAngles value, and the fixed multiAngle rotation
		// is then applied in the local frame.
		transform.rotation = Quaternion.Euler(Random.Range(0, maxAngles.x), Random.Range(0, maxAngles.y), Random.Range(0, maxAngles.z)) * Quaternion.Euler(multiAngle.x, multiAngle.y,multiAngle.z);
	}
}
