using RootMotion;
using UnityEngine;
using RootMotion.Demos;
using System.Collections.Generic;
using Object = UnityEngine.Object;
#if UNITY_EDITOR
using UnityEditor;
#endif
namespace GameItems
{
	public class PlaceItem : DB_Core, PlaceAble
	{
		public bool enableTriggers = true;
		public bool isCheckCollisions = true;

		public int placingID;
		public bool requierCombine;
		public Vector3 deltaRotation;
		public bool normalize;
		public GameObject[] addMeshColider;
		public bool convex;
		public Behaviour[] destroy;
		public GameObject[] activate;


		public List<AllItems> combineName;
		public List<CombinedPoints> combineBuildName;
		public BuildingTypes buildingType;

		public string[] crossTags;

		public bool isCheckDif;
		public Vector3 rayOffSet;
		public float maxHeightDif;
		public int matrixId;
		public Vector2 pointDelta;
		public bool isMatrixPart;

		public struct CheckHightDifference
		{
			public bool isCheckDif;
			public Vector3 rayOffSet;
			public float maxHeightDif;
		}


		public void Place ()
		{
			foreach (var component in GetComponents<PlaceAble>()) {
				if (component == this)
					continue;
				Debug.LogWarning ("Place()");
				component.Place ();
			}

			var wb = GetComponent<GameWorkbench> ();
			if (wb != null) {
				CraftManager.instance.AddWorkBench (wb.type, 1);
			}
			if (destroy.Length > 0) {
				DestroyComponentsOnPlace ();
			}
	
			if (enableTriggers) {
				EnableTriggers ();
			}
	
			if (addMeshColider.Length > 0) {
				AddMeshCollider ();
			}
	
			foreach (var a in activate) {
				a.SetActive (true);
			}
	
		}


		public void DestroyComponentsOnPlace ()
		{
			foreach (var item in destroy) {
				Object.Destroy (item);
			}
		}

		public void AddMeshCollider ()
		{
			List<BoxCollider> list = new List<BoxCollider> ();
			
			BoxCollider boxCollider = GetComponent<BoxCollider> ();
			
			if (boxCollider != null)
				list.Add (boxCollider);
			
			list.AddRange (GetComponentsInChildren<BoxCollider> ());
		
			foreach (var item in addMeshColider) {
				Object.Destroy (item.GetComponent<Collider> ());
				MeshCollider mc = item.AddComponent<MeshCollider> ();
				mc.convex = convex;
			}
		}

		public void EnableTriggers ()
		{
			List<BoxCollider> list = new List<BoxCollider> ();
			
			BoxCollider boxCollider = GetComponent<BoxCollider> ();
			
			if (boxCollider != null)
				list.Add (boxCollider);
			
			foreach (var item in GetComponentsInChildren<BoxCollider>()) {
				list.Add (item);
			}
			
			foreach (var item in list) {
				item.isTrigger = false;
			}
		}
	}
}
