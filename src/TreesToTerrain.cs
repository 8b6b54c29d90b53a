using System.Linq;
using UnityEngine;

[ExecuteInEditMode()]
public class TreesToTerrain : MonoBehaviour {
	[SerializeField]
	private bool setParent = false;

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		if (setParent) {
			// Cleared first so the parenting runs once for each tick of the box.
			setParent = false;
			foreach (Transform t in transform) {
				// A copy of the children, since reparenting takes each one out of t.
				foreach (Transform c in t.Cast<Transform>().ToArray()) {
					// Casts down from 100 units above each grandchild, so terrain up to that
					// height above it is still found.
					foreach (RaycastHit hit in Physics.RaycastAll(c.position + Vector3.up * 100, Vector3.down)) {
						if (hit.transform.GetComponent<MeshCollider> ()) {
							// When several mesh colliders are hit, the last one in hit order
							// becomes the parent.
							c.SetParent (hit.transform);
						}
					}
				}
			}
		}
	}
}
