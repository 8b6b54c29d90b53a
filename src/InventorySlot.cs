/*
 * Inventory-list slot that shows an item's sprite and count and, when pressed, registers the item
 * as a fast slot, marks itself through the shared static lastInventory and opens the item's
 * context menu.
 */
using UnityEngine;
using UnityEngine.UI;

using GALMEZA.Patterns;
using GameItems;
using GameEvents;


public class InventorySlot : BaseSlot 
{   
    public static BaseSlot lastInventory;
	public override void InitializeSlot (int id, int count)
	{
		base.InitializeSlot (id, count);

		isEmpty = false;

		SetActiveCountText (true);

		if (countText != null) {
			countText.text = count.ToString ();
		}

		image.color = Color.white;
		image.sprite = DB_Core.GetItemSprite (id);
	}
	public override void SetActive()
	{

		// Presses on an empty slot are ignored.
		if (isEmpty)
			return;

        EventManager.Instance.AddFastSlot(items[0].id, items[0].count);
        ChangeActive(ref lastInventory);

		GameItems.ContextMenu.Instance.SetActive (transform, DataService.GetItemData (items [0].id).itemType, items[0].id);

	}

}
