/*
 * World pickup built on DB_Core. Use runs AddItem, which removes the on-screen icon and grants a
 * random amount of item id to InventoryDB. It then posts a log event and plays an icon effect that
 * flies to the UI. After that the pickup either leaves the scene, by Destroy or by pool despawn,
 * or stays and is blocked until refreshTime seconds later. A separate pointer object can be
 * attached through SetPointer and later returned to the pool with DespawnPointer.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using RootMotion;
using System.Linq;

namespace GameItems
{
    [ExecuteInEditMode]
    public class DB_Item : DB_Core
    {
        public bool isPickupAble;
        public bool DontUsePool;
        public bool DontDestroyOnPickup;
        [SerializeField]
        private GameObject pointer;
        [SerializeField]
        private int maxCount = 1;
        [SerializeField]
        private float refreshTime = 60f;
        public float pickupTime = 1f;
        public float pickupChance = 1f;

        public override float interactTime
        {
            get { return pickupTime; }
        }

        public override GameObject icon { get; set; }

        public override string path
        {
            get { return IconPath.PickUpIcon.ToString(); }
        }

        /// <summary>
        /// This turns false during the refresh cooldown of pickups that set DontDestroyOnPickup.
        /// </summary>
        public override bool canInteract
        {
            get { return isPickupAble; }
        }

        public override void Use()
        {
            AddItem();
        }

        public void SetPointer(GameObject pointer)
        {
            this.pointer = pointer;
        }

        public void DespawnPointer()
        {
            // The null check makes repeated calls harmless. Clearing the field keeps a pointer
            // that was pooled and reused elsewhere from being despawned again.
            if (pointer == null)
                return;
            SmartPool.Instance.Despawn(pointer);
            pointer = null;
        }

        public void Despawn()
        {
            SmartPool.Instance.Despawn(gameObject);
        }

        public virtual void AddItem()
        {
            DespawnIcon();
            // This removes the first icon entry whose interactable is this item.
            PickupTrigger.instance.icons.Remove(PickupTrigger.instance.icons.FirstOrDefault(x => x.interactable == this));
            // The integer Random.Range excludes its maximum. With count 2 and maxCount 5 the
            // amount is 2, 3 or 4, and when both are 1 it is 1.
            int amount = UnityEngine.Random.Range(count, maxCount);
            
                
            InventoryDB.inventoryDB.AddItem(id, amount);
            GameEvents.EventManager.Instance.OnAddLog(id, amount);
            PickupEffect();
                
            if (!DontDestroyOnPickup)
            {
                if (DontUsePool)
                    Destroy(gameObject);
                else
                    Despawn();
                // The trigger's list is pruned only after this object has been destroyed or
                // despawned.
                PickupTrigger.instance.RemoveInactive();
            }
            else
            {
                isPickupAble = false;
                // Invoke finds SetPickupAble by its name string, so renaming that method would
                // stop the pickup from ever becoming available again.
                Invoke("SetPickupAble", refreshTime);
            }
        }

        protected void PickupEffect()
        {
            Effect2DMoveIconArgs data = new Effect2DMoveIconArgs
            {
                ViewportPosition = SettingsController.Instance.GetNPCamera().WorldToViewportPoint(transform.position),
                Icon = GetItemSprite(((AllItems)id).ToString())
            };
            RootMotion.Singleton<EffectController>.instance.CreateEffect(Effect2DType.MoveIcon, data);
        }

        void SetPickupAble()
        {
            isPickupAble = true;
        }
    }
}
