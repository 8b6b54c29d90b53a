/*
 * Drives the attack button. A click raises the attack-start event. While enabled, the button
 * listens for attack completion to update the weapon durability fill, and it hides the slot once
 * durability runs out. SetInfo shows a weapon sprite with a given fill.
 */
using GameEvents;
using UnityEngine;
using UnityEngine.UI;

public class Interface_AttackButton : MonoBehaviour
{
    public static Interface_AttackButton instance;

    public Image weaponDurability;
    public Image weaponSlotImage;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        EventManager.Instance.onAttackComplete += SetDurability;
    }

    void OnDisable()
    {
        EventManager.Instance.onAttackComplete -= SetDurability;
    }

    public void AttackButtonClick()
    {
        EventManager.Instance.OnAttackStart();
    }

    public void SetDurability(object sender, FloatValue durability01)
    {
        // Durability is a 0..1 fraction; a value at or below 0 clears the slot instead of setting
        // the fill.
        if (durability01.val > 0)
        {
            weaponDurability.fillAmount = durability01.val;
        }
        else
        {
            Disable();
        }
    }

    public void SetInfo(float fillPercents, Sprite sprite)
    {
        weaponSlotImage.color = Color.white;
        weaponSlotImage.sprite = sprite;
        weaponDurability.fillAmount = fillPercents;
    }

    public void Disable()
    {
        weaponSlotImage.color = Color.clear;
        weaponDurability.fillAmount = 0;
    }
}
