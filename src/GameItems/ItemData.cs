/*
 * A serializable record of one item's stats and properties. It can become an inventory record or
 * rows for the item database. ToDB writes one ItemDataDB row per entry of the itemType array,
 * copying every other field, and writes a single row with no item type when the array is null.
 * Enum fields are stored as ints, and _typeItem is written from the AllItems name of id rather
 * than from the property.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace GameItems
{
		[System.Serializable]
		public class ItemData:System.EventArgs
		{
				public ItemData ()
				{
			
				}
				[SerializeField]
				public int id {
						get;
						set;
				}
		
				[SerializeField]
				public AllItems _typeItem {
						get;
						set;
				}
		
				[SerializeField]
				public string nameRes {
						get;
						set;
				}
		
				[SerializeField]
				public int count {
						get;
						set;
				}
		
				public EquipHand hand{
						get;
						set;
				}
				
		
				/// <summary>
				/// An item may have several types, or null; CompareItemType and ToDB handle null.
				/// </summary>
				public ItemTypes[] itemType {
						get;
						set;
				}
		
				public DamageType damageType {
						get;
						set;
				}
		
				public WeaponType attackType {
						get;
						set;
				}
		
				public float attackRange{
						get;
						set;
				}

				public int eatScores {
						get;
						set;
				}

				public int healthScores {
						get;
						set;
				}

				public int damageScores {
						get;
						set;
				}

				public int waterScores {
						get;
						set;
				}

				public float craftTime {
						get;
						set;
				}

				public EquipReference equip{
						get;
						set;
				}

				public int stackCount{
						get;
						set;
				}

				public override string ToString ()
				{
						// An array formats as its type name, so the itemType entries are not
						// listed.
						return string.Format ("[Item: itemType {0},damageType {1}, eatScores{2},healthScores{3} ]", itemType, damageType, eatScores, healthScores);
				}
		
				public bool CompareItemType (ItemTypes type)
				{
						// A null type list logs a warning and matches nothing.
						if (itemType == null) {
								Debug.LogWarning ("NotFoundType" + type.ToString ());
								return false;
						}
			
						// True when any listed type equals the one asked for.
						return itemType.Any (obj => obj == type);
				}
		
				public InventoryDB_Record GetRecord ()
				{
						// Uses nameRes and count as stored, without looking up the enum name.
						InventoryDB_Record rec = new InventoryDB_Record ();  
			
						rec.id = id;
						rec.name = nameRes;
						rec.count = count;
			
						return rec;
				}
		
				public ItemDataDB[] ToDB ()
				{
						List<ItemDataDB> list = new List<ItemDataDB> ();
						if (itemType != null) {
								// For example, an item with two types gives two rows with the same
								// id that differ only in itemType.
								list.AddRange (from t in itemType select new ItemDataDB () {
					
										id = id,	
										_typeItem = ((AllItems)id).ToString (),
										hand = (int)hand,
										itemType = (int)t, 
										damageType = (int)damageType,
										attackType = (int)attackType,
										eatScores = eatScores,
										healthScores = healthScores,
										damageScores = damageScores,
										waterScores = waterScores,
										craftTime = craftTime,
										equip = (int)equip,
										stackCount = stackCount
								});
						} else {
								// itemType is left at its default in this single row.
								list.Add (new ItemDataDB () {														
										id = id,	
										_typeItem = ((AllItems)id).ToString (),
										hand = (int)hand,
					
										damageType = (int)damageType,
										attackType = (int)attackType,
										eatScores = eatScores,
										healthScores = healthScores,
										damageScores = damageScores,
										waterScores = waterScores,
										craftTime = craftTime,
										equip = (int)equip,
										stackCount = stackCount
								});
						}
						return list.ToArray ();
				}
		}
}
