using System;
using GameEvents;
using UnityEngine;

namespace GameItems
{
    /// <summary>
    /// The menu that opens beside a tapped inventory slot with the actions its item allows: Eat for
    /// consumables, Equip for weapons and armour, Place for constructions. The scene wires each
    /// button to the method of the same name.
    /// </summary>
    public class ContextMenu : MonoBehaviour
    {
        private static ContextMenu instance;

        public static ContextMenu Instance
        {
            // Falls back to searching the scene when Awake has not run yet.
            get { return instance ?? (instance = FindObjectOfType<ContextMenu>()); }
        }

        /// <summary>
        /// Raised with the item's id when a slot opens the menu.
        /// </summary>
        public static event Action<int> onChooseItem;

        [SerializeField] private GameObject root;
        [SerializeField] private GameObject eatButton;
        [SerializeField] private GameObject equipButton;
        [SerializeField] private GameObject placeButton;

        private int itemId;

        void Awake()
        {
            instance = this;
        }

        public void SetActive(Transform slot, ItemTypes[] itemTypes, int id)
        {
            itemId = id;
            root.transform.position = slot.position;
            eatButton.SetActive(Has(itemTypes, ItemTypes.Consumable));
            equipButton.SetActive(Has(itemTypes, ItemTypes.Weapon) || Has(itemTypes, ItemTypes.Armour));
            placeButton.SetActive(Has(itemTypes, ItemTypes.Constructions));
            root.SetActive(true);
            if (onChooseItem != null)
                onChooseItem(id);
        }

        public void Disable()
        {
            root.SetActive(false);
        }

        public void Eat()
        {
            Disable();
            EventManager.Instance.OnEat(itemId);
        }

        public void Equip()
        {
            Disable();
            EventManager.Instance.OnEquip(itemId);
        }

        public void Place()
        {
            Disable();
            PlacingItemSystem.Instance.Place(itemId);
        }

        // Items without types (e.g. WhiteFlower_OLD) allow no action.
        static bool Has(ItemTypes[] itemTypes, ItemTypes type)
        {
            return itemTypes != null && Array.IndexOf(itemTypes, type) >= 0;
        }
    }
}
