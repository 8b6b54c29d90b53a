/*
 * Equipment screen. Refresh empties every slot, then fills the slot matching each equipped item
 * from EquipSystem. While enabled, the screen subscribes to the eat, health, temperature and water
 * events and copies each value into its bar's fill amount. Unequip raises the unequip event for
 * the slot's first item and redraws. UpdateBodyView swaps between the slots and the stats panel.
 */
using UnityEngine;
using UnityEngine.UI;
using GameItems;
using System.Linq;
using GameEvents;
using System.Collections.Generic;

public class Interface_Equip : MonoBehaviour
{
    public static Interface_Equip instance;

    public EquipSlot[] slots;
    public EquipSlot weapon;

    [SerializeField]
    private GameObject statsRoot;

    [SerializeField]
    private Image hpImage;
    [SerializeField]
    private Image eatImage;
    [SerializeField]
    private Image temperatureImage;
    [SerializeField]
    private Image waterImage;

    void Awake()
    {
        instance = this;
    }

    private void SetActive(EquipReference equip, int id)
    {
        // Only the first slot with a matching reference is filled; an equipped reference with no
        // slot is ignored.
        EquipSlot slot = slots.FirstOrDefault(eqSlot => eqSlot.equip == equip);

        if (slot != null)
        {
            slot.InitializeSlot(id, 1);
        }
    }

    void OnEnable()
    {
        // Refreshes before subscribing so the screen shows current equipment each time it opens.
        Refresh();

        EventManager.Instance.updateInterfaceEat += UpdateInterfaceEat;
        EventManager.Instance.updateInterfaceHealth += UpdateInterfaceHealth;
        EventManager.Instance.updateInterfaceTemperature += UpdateInterfaceTemperature;
        EventManager.Instance.updateInterfaceWater += UpdateInterfaceWater;
    }

    void OnDisable()
    {
        EventManager.Instance.updateInterfaceEat -= UpdateInterfaceEat;
        EventManager.Instance.updateInterfaceHealth -= UpdateInterfaceHealth;
        EventManager.Instance.updateInterfaceTemperature -= UpdateInterfaceTemperature;
        EventManager.Instance.updateInterfaceWater -= UpdateInterfaceWater;
    }

    void UpdateInterfaceEat(object sender, FloatValue fillValue)
    {
        eatImage.fillAmount = fillValue.val;
    }
    void UpdateInterfaceHealth(object sender, FloatValue fillValue)
    {
        hpImage.fillAmount = fillValue.val;
    }
    void UpdateInterfaceTemperature(object sender, FloatValue fillValue)
    {
        temperatureImage.fillAmount = fillValue.val;
    }
    void UpdateInterfaceWater(object sender, FloatValue fillValue)
    {
        waterImage.fillAmount = fillValue.val;
    }

    public void Refresh()
    {
        foreach (EquipSlot eqSlot in slots)
        {
            // Clearing first stops slots of items no longer equipped from keeping their old
            // contents.
            eqSlot.SetEmpty(true);
        }

        foreach ( KeyValuePair<EquipReference, int> pair in EquipSystem.Instance.equipedItems)
            {
                SetActive(pair.Key, pair.Value);
            }        
    }

    public void Unequip(EquipSlot slot)
    {
        EventManager.Instance.OnUnequip(DataService.GetItemData((AllItems)slot.items[0].id));
        // Redraws from EquipSystem's equipped items after the event is raised.
        Refresh();
    }

    [EditorCall]
    public void UpdateBodyView(bool isEquip)
    {
        // The equip view shows the slots and hides the stats; passing false does the reverse.
        slots.Select(e => e.gameObject).ToArray().SetActiveAll(isEquip);
        statsRoot.SetActive(!isEquip);
    }
}
