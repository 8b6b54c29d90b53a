using System.Collections.Generic;
using RootMotion;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the trees of the scene.
/// </summary>
public class TreeManager : Singleton<TreeManager> {
	/// <summary>
	/// One list shared through the singleton instance.
	/// </summary>
	public List<GameObject> trees;
}
