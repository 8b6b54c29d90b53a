/*
 * Sets the active state of each non-null object in an array; a null array is ignored.
 */
using UnityEngine;

public static class GameObjectExtension
{
		public static void SetActiveAll (this GameObject[] objects, bool state)
		{
				if (objects == null) {
						return;
				}

				foreach (var obj in objects) {
						if (obj != null) {
								obj.SetActive (state);
						}
				}
		}
}
