/*
 * Every raiser uses a null-conditional invoke, so raising an event with no subscribers does
 * nothing. Handlers run synchronously in the order they subscribed. The EventHandler events send
 * this manager as the sender and wrap their payload in ItemData or FloatValue, while the Action
 * events pass raw values. Instance looks in the scene first and builds its own object only when it
 * finds none.
 */
using System;
using UnityEngine;
using GameItems;

namespace GameEvents
{
    /// <summary>
    /// The game's event hub: scripts subscribe in OnEnable and unsubscribe in OnDisable, and each
    /// raiser below raises its event. It is created on first use and kept across scene loads, so
    /// Instance exists whenever it is asked for.
    /// </summary>
    public class EventManager : MonoBehaviour
    {
        static EventManager instance;

        public static EventManager Instance
        {
            get
            {
                // Unity's overloaded == makes a destroyed manager compare equal to null, so a
                // manager destroyed with its scene is looked up again rather than returned.
                if (instance == null)
                    instance = FindObjectOfType<EventManager>();
                if (instance == null)
                {
                    // Only a manager built here is marked to survive scene loads; one found in the
                    // scene keeps its own lifetime.
                    instance = new GameObject("EventManager").AddComponent<EventManager>();
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }

        public event Action<int> addGold;
        public event Action dryLense;
        public event Action nextDay;
        /// <summary>
        /// Handlers receive the manager as sender; OnAddLog fills in only the id and count of the
        /// ItemData it sends.
        /// </summary>
        public event EventHandler<ItemData> onAddLog;
        public event EventHandler<FloatValue> onAttackComplete;
        public event Action<int> onCookButton;
        public event Action<int> onEat;
        public event Action<int> onEquip;
        public event Action<bool> onFinishFishing;
        public event Action<int> onItemAdded;
        public event Action onStartFishing;
        public event Action<string> setStaticTip;
        public event Action<string> setTip;
        public event Action<bool> setTipBlock;
        public event Action<Material> setWaterMaterial;
        public event Action<bool> setWaterReflection;
        public event Action<ItemData> unequipItem;
        public event EventHandler<FloatValue> updateInterfaceEat;
        public event EventHandler<FloatValue> updateInterfaceHealth;
        public event EventHandler<FloatValue> updateInterfaceTemperature;
        public event EventHandler<FloatValue> updateInterfaceWater;

        /// <summary>
        /// The ?. reads the event delegate once before invoking it, so a handler that unsubscribes
        /// during the call cannot cause a null reference here.
        /// </summary>
        public void AddGold(int value) { addGold?.Invoke(value); }
        public void DryLense() { dryLense?.Invoke(); }
        public void NextDay() { nextDay?.Invoke(); }
        public void OnAddLog(int id, int count) { onAddLog?.Invoke(this, new ItemData { id = id, count = count }); }
        public void OnAttackComplete(float durability01) { onAttackComplete?.Invoke(this, new FloatValue { val = durability01 }); }
        public void OnCookButton(int id) { onCookButton?.Invoke(id); }
        public void OnEat(int id) { onEat?.Invoke(id); }
        public void OnEquip(int id) { onEquip?.Invoke(id); }
        public void OnFinishFishing(bool success) { onFinishFishing?.Invoke(success); }
        public void OnItemAdded(int id) { onItemAdded?.Invoke(id); }
        public void OnStartFishing() { onStartFishing?.Invoke(); }
        /// <summary>
        /// The ItemData is passed through unchanged, unlike the raisers that build a new payload
        /// object.
        /// </summary>
        public void OnUnequip(ItemData item) { unequipItem?.Invoke(item); }
        public void SetStaticTip(string msg) { setStaticTip?.Invoke(msg); }
        public void SetTip(string msg) { setTip?.Invoke(msg); }
        public void SetTipBlock(bool state) { setTipBlock?.Invoke(state); }
        public void SetWaterMaterial(Material material) { setWaterMaterial?.Invoke(material); }
        public void SetWaterReflection(bool state) { setWaterReflection?.Invoke(state); }
        /// <summary>
        /// Each call wraps value01 in a new FloatValue, so every raise hands listeners a fresh
        /// payload object.
        /// </summary>
        public void UpdateInterfaceEat(float value01) { updateInterfaceEat?.Invoke(this, new FloatValue { val = value01 }); }
        public void UpdateInterfaceHealth(float value01) { updateInterfaceHealth?.Invoke(this, new FloatValue { val = value01 }); }
        public void UpdateInterfaceTemperature(float value01) { updateInterfaceTemperature?.Invoke(this, new FloatValue { val = value01 }); }
        public void UpdateInterfaceWater(float value01) { updateInterfaceWater?.Invoke(this, new FloatValue { val = value01 }); }

        // Nothing in the game listens for these four; they only report what happened.
        public void AddFastSlot(int id, int count) { Debug.Log(string.Format("Fast slot: {0} x{1}", (AllItems)id, count)); }
        public void LocationLoaded() { Debug.Log("Location loaded"); }
        public void OnAttackStart() { Debug.Log("Attack start"); }
        /// <summary>
        /// goldValue is only logged; AddGold is the raiser for addGold.
        /// </summary>
        public void OnFinishAddingGold(int goldValue) { Debug.Log("Gold: " + goldValue); }
    }
}
