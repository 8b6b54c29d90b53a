using System.Collections;
using GameItems;
using UnityEngine;

/// <summary>
/// One line of the pickup log: the item's icon and count. It goes back to the pool after lifeTime
/// seconds.
/// </summary>
public class LoggingSlot : BaseSlot
{
    [SerializeField]
    private float lifeTime = 3f;

    public override void InitializeSlot(int id, int count)
    {
        base.InitializeSlot(id, count);
        countText.text = count.ToString();
        image.color = Color.white;
        image.sprite = DB_Core.GetItemSprite(id);
        StartCoroutine(Despawn());
    }

    IEnumerator Despawn()
    {
        yield return new WaitForSeconds(lifeTime);
        SmartPool.Instance.Despawn(gameObject);
    }

    /// <summary>
    /// A log line does nothing when tapped.
    /// </summary>
    public override void SetActive()
    {
    }
}
