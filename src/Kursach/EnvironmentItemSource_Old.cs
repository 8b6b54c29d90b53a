/*
 * Declares serializable generation settings for each object kind, with a prefab list and line
 * thresholds, plus an empty edit-mode generation component.
 */
using UnityEngine;
using GameItems;
using System;
using GALMEZA.Patterns;

namespace Kursach
{
	[System.Serializable]
	public class GenerateObject
	{
		[Space(8)]
		public  string name;

		[Space(10)]
		public GameObject[] prefabs;
		[Space(8)]
		public float waterLine = 2;
		public float mountainsLine = float.PositiveInfinity;
		public float DPM = 0.001f;
		public bool normalize = true;
	}
	
	[ExecuteInEditMode]
	public class EnviromentGeneration:MonoBehaviour
	{

	}
}
