/*
 * Handles tapped pickups and batches automatic ones. OnClick raycasts from the screen point up to
 * the pickup trigger's range and starts a progress effect for each usable hit; that effect's
 * callback calls Use. SpawnPickupable merges non-tappable items into itemsToAdd by id. After
 * pickupPause seconds, DelayedPickup raises ItemPickuped, flies the item icon, despawns the item
 * and uses the whole batch.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RootMotion;

public class InteractionController : MonoBehaviour
{
    public static InteractionController instance;

    const float pickupPause = 2.0f;
    
    public Action<GameItems.DB_Core> ItemPickuped;

    /// <summary>
    /// Holds one entry per item id; a later spawn of the same id adds its count to the existing
    /// entry instead of joining the list.
    /// </summary>
    List<GameItems.DB_Core> itemsToAdd = new List<GameItems.DB_Core>();

    void Awake()
    {
        instance = this;
    }

    public static void OnClick(Vector3 pos)
    {
        var clicked = false;
        var allHits = Physics.RaycastAll(SettingsController.Instance.GetNPCamera().ScreenPointToRay(pos), PickupTrigger.instance.InteractRange);

        foreach (var hit in allHits)
        {
            var interactables = hit.collider.GetComponents<GameItems.Interactable>();
            // Falls back to the collider's parents when the collider itself carries no
            // interactable.
            if (interactables == null || interactables.Length == 0)
                interactables = hit.collider.GetComponentsInParent<GameItems.Interactable>();
            if (interactables == null) return;

			var firstInteractable = interactables.FirstOrDefault(i => i.canInteract);

            if (firstInteractable == null) continue;

			var script = firstInteractable as MonoBehaviour;
			if (script == null) continue;

            var args = new PuckupProgressArgs()
            {
                WorldPosition = hit.point,
                Time = firstInteractable.interactTime,
                Callback = () => { firstInteractable.Use(); }
            };

            Singleton<EffectController>.instance.CreateEffect(Effect2DType.PickupProgress, args);

            // Each qualifying hit along the ray starts its own effect, so stacked pickups under
            // one tap each start one.
            clicked = true;
        }

        if (!clicked)
        {
            // Sent when no hit could be used, with zero time and no callback.
            var args = new PuckupProgressArgs()
            {
                WorldPosition = Vector3.zero,
                Time = 0,
                Callback = null
            };

            Singleton<EffectController>.instance.CreateEffect(Effect2DType.PickupProgress, args);
        }
    }

    public void SpawnPickupable(GameObject prefab, Vector3 position, Quaternion rot)
    {
        var spawned = SmartPool.Instance.Spawn(prefab, position, rot);
		var dbItem = spawned.GetComponentInParent<GameItems.DB_Core>();
        // A reused copy may still carry a count stacked onto it last time.
        dbItem.items[0].count = prefab.GetComponentInParent<GameItems.DB_Core>().items[0].count;
        // An item that can be tapped waits for its tap and stays out of the batch.
        if (dbItem.canInteract)
            return;
        // Matches on the first stack's id. For example, spawning id 5 with count 3 and then with
        // count 2 leaves one entry whose count is 5.
        var existItem = itemsToAdd.FirstOrDefault(x => x.items != null && x.items[0].id == dbItem.items[0].id);

        if (existItem == null)
        {
            itemsToAdd.Add(dbItem);
        }
        else
        {
			existItem.items[0].count += dbItem.items[0].count;
        }

        if (dbItem != null && !dbItem.canInteract)
        {
            // Every non-tappable spawn starts its own delay, even when its count was merged into
            // an existing entry.
            StartCoroutine(DelayedPickup(dbItem));
        }
    }

    IEnumerator DelayedPickup(GameItems.DB_Core item)
    {
        yield return new WaitForSeconds(pickupPause);

        if (ItemPickuped != null)
        {
            ItemPickuped(item);
        }

        var args = new Effect2DMoveIconArgs() { ViewportPosition = SettingsController.Instance.GetNPCamera().WorldToViewportPoint(item.transform.position), Icon = GameItems.DB_Core.GetItemSprite(((GameItems.AllItems)item.items[0].id).ToString()) };

        Singleton<EffectController>.instance.CreateEffect(Effect2DType.MoveIcon, args);

        item.Despawn();

        // The first delay to finish uses and clears the batch, so later ones find it empty unless
        // new items arrived in between.
        foreach (var dbItem in itemsToAdd)
        {
            dbItem.Use();
        }

        itemsToAdd.Clear();
    }
}
