using System;
using GameItems;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel that describes an item the first time the player gets it. Its close button calls
/// Close, which raises onDesctiprionClose.
/// </summary>
public class ItemDescription : MonoBehaviour
{
    public static event Action onDesctiprionClose;

    static ItemDescription instance;

    [SerializeField]
    private GameObject panel;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text descriptionText;
    [SerializeField]
    private Image icon;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Does nothing in a scene without the panel.
    /// </summary>
    public static void SetDescriptionm(int id)
    {
        if (instance)
            instance.Show(id);
    }

    void Show(int id)
    {
        string name = DB_Core.IdToName(id);
        nameText.text = Localization.GetItemName(name);
        descriptionText.text = Localization.GetDescriptionLane(name);
        icon.sprite = DB_Core.GetItemSprite(id);
        panel.SetActive(true);
    }

    public void Close()
    {
        panel.SetActive(false);
        onDesctiprionClose?.Invoke();
    }
}
