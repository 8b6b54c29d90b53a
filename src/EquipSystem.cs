/*
 * Keeps the player's equipped items, one item id per EquipReference slot, and moves items between
 * the inventory and slots in response to equip and unequip events. Equipping a weapon also spawns
 * its prefab in a hand, copies its combat stats onto PlayerAttack and tracks its durability.
 * Unequipping reverses this, while a worn-out weapon is removed without returning to the
 * inventory.
 */
using UnityEngine;
using System.Collections.Generic;
using GameItems;
using GameEvents;
using PG.PrefsCore;
using Tools.Extensions;

public class EquipSystem : MonoBehaviour

{

	private static EquipSystem instance;

	public static EquipSystem Instance
	{
		// Falls back to a scene search when read before Awake has set the instance.
		get{ return instance ?? (instance = FindObjectOfType<EquipSystem>()); }
	}	
	public Dictionary<EquipReference, int> equipedItems = new Dictionary<EquipReference, int>();
	
	/// <summary>
	/// Ближайшие (подобранные) предметы
	/// </summary>
	[SerializeField]
	private List<DB_Core> nearestDrop;

	public Transform rightHand, leftHand;
	
	[Tooltip("Экипированное оружие")]
	[SerializeField]
	private	GameObject _weaponEquiped;

	
	public DB_Core db_item;

	public float equipedItemDurability;

	void Awake()
	{
		instance = this;
	}
	
	void OnEnable()
	{
		EventManager.Instance.onEquip += equip;
		EventManager.Instance.unequipItem += UnequipItem;
	}
	
	void OnDisable()
	{
		EventManager.Instance.onEquip -= equip;
		EventManager.Instance.unequipItem -= UnequipItem;
	}
	
	private void equip(int id)
	{
		EquipItem(id);
		Interface_Equip.instance.Refresh();
	}

	
	public void AddDrop(DB_Core item)
	{
		nearestDrop.Add (item);
	}
	
	public void UnequipItem(ItemData item)
	{
		// The break follows Remove at once, so the enumerator never advances after the change.
		// Weapons return to the inventory through unEquipWeapon, and other items return directly.
		foreach (var eItem in equipedItems) {
			if (eItem.Key != item.equip)
				continue;

			
			equipedItems.Remove(eItem.Key);
			
			if (item.CompareItemType(ItemTypes.Weapon))
				unEquipWeapon(); else
			{
				Debug.Log("UnequipItem" + eItem.Value);
				InventoryDB.inventoryDB.AddItem(eItem.Value, 1);
			}
			
			break;

		}
		
	}

	public void EquipItem(int id)
	{
		if (id == 0)
			return;
		var item = DataService.GetItemData((AllItems)id);
		// Clearing the slot first keeps Dictionary.Add from throwing on an occupied slot. The old
		// item goes back to the inventory before the new one is taken out.
		UnequipItem (item);
		equipedItems.Add(item.equip, id);
		

		InventoryDB.inventoryDB.RemoveItem (id, 1);

		if (item.CompareItemType(ItemTypes.Weapon))
				EquipWeapon (item, id);


		return;
	}
	public void EquipItemFromSave(int id)
	{
		if (id == 0)
			return;
		
		Debug.LogWarning (string.Format ("EquipFromSave {0} {1} ", id, DB_Core.IdToName(id)));
		var item = DataService.GetItemData((AllItems)id);
		// Unlike EquipItem, this neither clears the slot nor takes the item from the inventory.
		// Add throws ArgumentException if the slot is already filled.
		equipedItems.Add(item.equip, id);

		if (item.CompareItemType(ItemTypes.Weapon))
				EquipWeapon (item, id);

		
		return;
	}
	
	

	public void EquipWeapon(ItemData item, int id)
	{
		var hand = item.hand != EquipHand.Left ? rightHand : leftHand;

		// The prefab is loaded by item name from Resources/Items; if spawning fails the slot entry
		// is rolled back and the item goes back to the inventory.
		_weaponEquiped = SmartPool.Instance.Spawn((Resources.Load ("Items/" + DB_Core.IdToName (id)) as GameObject), hand.position, hand.rotation);
		if(!_weaponEquiped){
			equipedItems.Remove(item.equip);
			InventoryDB.inventoryDB.AddItem(id, 1);
			return;
		}
		
		// Layer 12 goes on the weapon and its direct children only, so deeper descendants keep
		// their layers.
		_weaponEquiped.layer = 12;
		foreach ( Transform child in _weaponEquiped.transform) {
			child.gameObject.layer = 12;
		}
		
		db_item = _weaponEquiped.GetComponent<DB_Core>();
		db_item.isPickupAble = false;
		
		Debug.Log ("db_item id:" + db_item.items [0].id);
		
		PlayerAttack.instance.attackRange = item.attackRange;
		PlayerAttack.instance.addDamage = item.damageScores;
		PlayerAttack.instance.damageType = item.damageType;
		PlayerAttack.instance.weaponType = item.attackType;
		
		PlayerAttack.instance.anim.SetFloat("Armed", 1f);

		_weaponEquiped.transform.SetParent (hand);
		
		Debug.Log (InventoryDB.inventoryDB);
		Debug.Log (InventoryDB.inventoryDB.GetRecord (id));
		
		equipedItemDurability = InventoryDB.inventoryDB.GetRecord (id).durability;
		
		// A stored durability of zero or less counts as a full 300. The attack button shows the
		// ratio, so 150 shows 0.5.
		if (equipedItemDurability <= 0) {
			equipedItemDurability = 300;
		}
		
		Interface_AttackButton.instance.SetInfo (equipedItemDurability / 300, DB_Core.GetItemSprite(db_item.items[0].id));
	}

	public void unEquipWeapon()
	{

		if (_weaponEquiped == null)
			return;

		_weaponEquiped.layer = 0;
		
		foreach ( Transform child in _weaponEquiped.transform) {
			child.gameObject.layer = 0;
		}
		
		PlayerAttack.instance.anim.SetFloat("Armed", 0f);
		PlayerAttack.instance.addDamage = 0;
		PlayerAttack.instance.attackRange = 0;
		PlayerAttack.instance.damageType = DamageType.Null;
		PlayerAttack.instance.weaponType = WeaponType.Null;
		
		// The weapon's first DB_Core entry goes back to the inventory with its remaining
		// durability before the instance returns to the pool.
		InventoryDB.inventoryDB.AddItem (db_item.items[0].id, db_item.items[0].count);
		
		InventoryDB.inventoryDB.SetDurability (db_item.items[0].id, (int)equipedItemDurability);
		
		Interface_AttackButton.instance.Disable();
		
		SmartPool.Instance.Despawn(_weaponEquiped.gameObject);
		_weaponEquiped = null;

	}
	public void DestroyWeapon(){
		PlayerAttack.instance.anim.SetFloat("Armed", 0f);
		db_item.isPickupAble = 	 false;
		PlayerAttack.instance.addDamage = 0;
		PlayerAttack.instance.attackRange = 0;
		PlayerAttack.instance.damageType = DamageType.Null;
		PlayerAttack.instance.weaponType = WeaponType.Null;
		
		InventoryDB.inventoryDB.SetDurability (db_item.items[0].id, 0);
		equipedItems.Remove(DataService.GetItemData(db_item.items[0].id).equip);
		SmartPool.Instance.Despawn(_weaponEquiped.gameObject);
		_weaponEquiped = null;
	}

	/// <summary>
	/// When durability reaches zero, DestroyWeapon marks it 0 in the inventory and frees the slot
	/// without adding the item back. Then an attack-complete event fires with 0.
	/// </summary>
	public void DisDurability(float disDurability)
	{
		if (_weaponEquiped == null) 
			return;
			
		equipedItemDurability -= disDurability;
		
		if (equipedItemDurability <= 0) {

			DestroyWeapon();
			EventManager.Instance.OnAttackComplete(0);
			
		}
		
	}



}
