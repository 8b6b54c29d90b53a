using GameItems;
using UnityEngine;

/// <summary>
/// A slot of the craft list or of a recipe's ingredients. Its count is hidden until the caller shows
/// it; tapping it shows the item's recipe.
/// </summary>
public class CraftSlot : BaseSlot
{
    public override void InitializeSlot(int id, int count)
    {
        base.InitializeSlot(id, count);
        SetActiveCountText(false);
        if (countText != null)
            countText.text = count.ToString();
        image.color = Color.white;
        image.sprite = DB_Core.GetItemSprite(id);
    }

    public override void SetActive()
    {
        CraftManager.instance.SetInfo(items[0].id);
    }
}
