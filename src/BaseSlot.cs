using System.Collections.Generic;
using GameItems;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A UI slot showing one item stack: its icon, its count and, while chosen, a frame. Tapping the slot
/// calls SetActive.
/// </summary>
public abstract class BaseSlot : MonoBehaviour
{
    public bool isEmpty = true;
    public Text countText;
    public Image image;
    /// <summary>Shown while this is the chosen slot of its kind; may be left unset.</summary>
    public GameObject activeFrame;
    /// <summary>The stack in the slot; InitializeSlot puts one entry in it.</summary>
    public List<ItemData> items = new List<ItemData>();

    public virtual void InitializeSlot(int id, int count)
    {
        items.Clear();
        items.Add(new ItemData { id = id, count = count, _typeItem = (AllItems)id, nameRes = DB_Core.IdToName(id) });
        isEmpty = false;
    }

    /// <summary>
    /// For records that name their item, e.g. recipe ingredients.
    /// </summary>
    public virtual void InitializeSlot(string name, int count)
    {
        InitializeSlot(DB_Core.NameToId(name), count);
    }

    public void SetActiveCountText(bool state)
    {
        if (countText != null)
            countText.gameObject.SetActive(state);
    }

    /// <summary>
    /// An empty slot shows no icon and no count.
    /// </summary>
    public void SetEmpty(bool state)
    {
        isEmpty = state;
        if (!state)
            return;
        items.Clear();
        image.sprite = null;
        image.color = Color.clear;
        SetActiveCountText(false);
    }

    /// <summary>
    /// What tapping the slot does.
    /// </summary>
    public abstract void SetActive();

    /// <summary>
    /// Makes this the chosen slot in place of last: last's frame goes off, this one's on.
    /// </summary>
    protected void ChangeActive(ref BaseSlot last)
    {
        if (last != null && last.activeFrame != null)
            last.activeFrame.SetActive(false);
        last = this;
        if (activeFrame != null)
            activeFrame.SetActive(true);
    }
}
