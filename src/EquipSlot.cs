/*
 * Shows an equipped item in a slot with the item's sprite, full white tint and no count text.
 * SetActive does nothing.
 */
using GameItems;
using UnityEngine;
using System.Linq.Expressions;

[ExecuteInEditMode]
public class EquipSlot : BaseSlot
{

	/// <summary>
	/// Какой предмет лежит.
	/// </summary>
	public EquipReference equip;



	public override void SetActive()
	{
	}

	public override void InitializeSlot(int id, int count)
	{
		base.InitializeSlot (id, count);
		SetActiveCountText (false);

		image.color = Color.white;
		image.sprite = DB_Core.GetItemSprite(id);
	}
}
