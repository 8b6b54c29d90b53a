/*
 * Multi-drop pickup. One roll is compared against parallel arrays of items, counts and chances,
 * and every entry that passes is granted. The item then resets its own id and type and finishes
 * with the usual effect plus a cooldown or removal.
 */
using System;
using UnityEngine;

namespace GameItems
{
    public class DB_Items : DB_Item
    {
        public AllItems[] items;
        public int[] counts;
        public float[] chances;

        public DB_Items()
        {
        }


        public override void AddItem()
        {
            DespawnIcon();
            bool wasAdded = false;
            // A single roll is shared by all entries. With chances 0.9, 0.5 and 0.2 and a roll of
            // 0.4, the first two entries are granted. The items and counts arrays must be at least
            // as long as chances.
            float randomChance = UnityEngine.Random.Range(0f, 1f);
            for (int i = 0; i < chances.Length; i++)
            {
                if (chances[i] > randomChance)
                {
                    InventoryDB.inventoryDB.AddItem((int)items[i], counts[i]);
                    GameEvents.EventManager.Instance.OnAddLog((int)items[i], counts[i]);
                    wasAdded = true;
                }
            }
            // PickupEffect reads id, so the flying icon is the one for AllItems value 0, not for
            // any granted item.
            id = 0;
            _typeItem = AllItems.Plant;
            nameRes = AllItems.Plant.ToString();
            PickupEffect();
            if (DontDestroyOnPickup)
            {
                isPickupAble = false;
                // The cooldown here is a fixed 60 seconds rather than refreshTime.
                Invoke("SetPickupAble", 60f);
            }
            else
            {
                if (DontUsePool)
                    Destroy(gameObject);
                else
                    SmartPool.Instance.Despawn(gameObject);
            }
            PickupTrigger.instance.RemoveIcon(this);
            if (!wasAdded)
            {
                // An empty pickup still produces exactly one log entry, with id 0 and count 0.
                GameEvents.EventManager.Instance.OnAddLog(0, 0);
            }
        }
    }
}
