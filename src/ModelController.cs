/*
 * Destroys every object parented directly under the left-hand and right-hand transforms.
 */
using UnityEngine;

public class ModelController : EnvironmentObject {
	public Transform leftHand;
	public Transform rightHand;

	public void UnequipAll() {
		foreach (Transform child in leftHand) {
			Destroy(child.gameObject);
		}
		foreach (Transform child in rightHand) {
			Destroy(child.gameObject);
		}
	}
}
