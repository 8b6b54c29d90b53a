/*
 * A pickup that carries a drop table (items). When used, it rolls each entry into the inventory,
 * plays an icon effect for a dropped item, and returns itself and its pointer to SmartPool. If the
 * object is pickable but has no entries at Start, the table is filled from the object's name.
 * Static helpers map item ids to AllItems names, to sprites from a sheet loaded once, to prefabs
 * from Resources, and to inventory records.
 */
using System;
using Irurueta;
using UnityEngine;

namespace GameItems
{
		[Serializable]
		[ExecuteInEditMode]
		public class DB_Core : InteractableBase
		{

				private const string spriteSheetPath = "ItemsSheet";
				private const string itemsPath = "Items/";
				public Item[] items;

				[Space (15)]
				public bool isPickupAble;
				public bool DontDestroyOnUse;

				[SerializeField]
				private GameObject pointer;
				

				/// <summary>
				/// Time needed to interact; SourceFromGoName lowers it to 0.1 once drops are found.
				/// </summary>
				public float pickupTime = 1.0f;

				public DB_Core (params int[] id)
				{
				}
		
				#region InteractableBase implementation

				/// <summary>
				/// Follows isPickupAble, which Use clears so the object cannot be picked twice.
				/// </summary>
				public override bool canInteract {
						get {
								return isPickupAble;
						}
				}
		
				public override float interactTime {
						get {
								return pickupTime;
						}
				}
		
				public override GameObject icon {
						get;
						set;
				}
		
				public override string path {
						get {
								return IconPath.PickUpIcon.ToString ();
						}
				}

				#endregion

				private bool destroyThisOnUse;


		#region pointer methods

				public void Despawn ()
				{
						SmartPool.Instance.Despawn (gameObject);
				}

				public void SetPointer (GameObject pointer)
				{
						this.pointer = pointer;
				}

				public void DespawnPointer ()
				{
						if (pointer == null) {
								return;
						}
			
						SmartPool.Instance.Despawn (pointer);
						pointer = null;
				}
		#endregion

				/// <summary>
				/// Drops are granted before despawning; then pickup is disabled and the trigger
				/// list is told to drop inactive entries.
				/// </summary>
				public override void Use ()
				{
			
						GetDrop (transform.position);
						DespawnPointer ();
						if (!DontDestroyOnUse)
								Despawn ();
			
						isPickupAble = false;
						PickupTrigger.instance.RemoveInactive ();
			
				}
		
		
				public void SourceFromGoName (bool isPickupable)
				{
						// The name up to the first '(' is the lookup key; for example,
						// "Rock(Clone)" becomes "Rock".
						items = BalanceManager.GetItemRes (gameObject.name.Split ('(') [0]).files.ToItems ();

						// With no drops found, isPickupAble and pickupTime stay as they were.
						if (items.Length > 0) {

								isPickupAble = isPickupable;
								pickupTime = .1f;
		
						}
				}

				public void Init (bool isPickupable)
				{
						SourceFromGoName (isPickupable);
				}

				void Start ()
				{
						// Reads drops from the object name only when the pickup has no
						// items of its own.
						if (isPickupAble && items.Length < 1) {
								Init (isPickupAble);
						}
				}

				public void GetDrop (Vector3 pos)
				{
						int id = 0;
						foreach (var item in items) {
								// Each entry is rolled on its own, so several can drop; a rate of
								// 0.3 passes when Random.value ≤ 0.3, about 30% of the time.
								if (UnityEngine.Random.value > item.rate) {
										continue;
								}
								id = item.id;
								InventoryDB.inventoryDB.AddItem (item.id, item.count);
								ItemsLogManager.instance.AddLog (item.id, item.count);
						}
						// id holds the last entry that dropped, so the effect shows only that
						// icon; with no drops there is no effect.
						if (id == 0)
								return;

						PickupEffect (id, pos);
			

				}

				protected void PickupEffect (int id, Vector3 pos)
				{
						// The world position becomes a viewport point of the player camera so the
						// icon starts where the pickup appears on screen.
						Effect2DMoveIconArgs args = new Effect2DMoveIconArgs () {
								ViewportPosition = SettingsController.Instance.GetNPCamera ().WorldToViewportPoint (pos), 
								Icon = GetItemSprite (id)
						};
						RootMotion.Singleton<EffectController>.instance.CreateEffect (Effect2DType.MoveIcon, args);
				}

				private static Sprite[] _items;

				#region icons methods


				public static Sprite[] itemsSprites {
						get {
								// The sheet is loaded on first use and then reused from _items.
								return _items ?? (_items = Resources.LoadAll<Sprite> (spriteSheetPath));
						}
				}

				public static Sprite GetItemSprite (string name)
				{
						foreach (Sprite item in itemsSprites) {
								// Case-insensitive linear search; a missing name logs a warning
								// and gives null.
								if (item.name.ToUpper () == name.ToUpper ()) {
										return item;
								}
						}
						Debug.LogWarningFormat ("[Cant get icon] name: {0}", name);
						return null;
				}

				public static Sprite GetItemSprite (int id)
				{  
						return GetItemSprite (IdToName (id));
				}

				public static Sprite GetItemSprite (Item item)
				{  
			
						return GetItemSprite (IdToName (item.id));
				}
		
				#endregion
		
				public static GameObject GetItem (string name)
				{  
						return (GameObject)Instantiate (Resources.Load (itemsPath + name));
				}
		
				public static GameObject GetItem (int id)
				{
						return GetItem (IdToName (id));
				}
		
				public static string IdToName (int id)
				{
						// Enum.GetName returns null for an id that has no AllItems member.
						return Enum.GetName (typeof(AllItems), (AllItems)id);
				}
		
				public static int NameToId (string name)
				{
						// Compares the name with each AllItems name for ids -10 to 123 and returns
						// 0 when none matches.
						for (int id = -10; id < 124; ++id) {
								if (name == ((AllItems)id).ToString ()) {
										return id;
								}
						}//if id not found
						Debug.LogError (name + "Name not found : " + name);
			
						string[] sbit = name.Split ('(');
			
						return 0;	
				}
		
		
				public static int ItemToId(AllItems item)
				{
						// Gives back the item's own int when it lies in -3..123, and 0 otherwise.
						for (int id = -3; id < 124; ++id) {
								if ((int)item == id) {
										return id;
								}

						}
						Debug.LogError ("Name not found : " + item);
						return 0;
				}

				public static InventoryDB_Record GetRecord (int id)
				{
						// A record for a bare id counts a single unit.
						InventoryDB_Record rec = new InventoryDB_Record ();  

						rec.id = id;
						rec.name = IdToName (id);
						rec.count = 1;
						return rec;
				}
		
				public virtual InventoryDB_Record GetRecord (Item item)
				{
						// Takes its count from the Item instead of fixing it at 1.
						InventoryDB_Record rec = new InventoryDB_Record ();  
			
						rec.id = item.id;
						rec.name = IdToName (item.id);
						rec.count = item.count;
			
						return rec;
				}
		}

}
