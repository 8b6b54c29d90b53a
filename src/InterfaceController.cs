using UnityEngine;
using UnityEngine.UI;
using GameEvents;

/// <summary>
/// Switches the game's interface panels and the player tabs, and holds the HUD parts that other
/// scripts reach through Instance.
/// </summary>
public class InterfaceController : MonoBehaviour
{
    static InterfaceController instance;

    public static InterfaceController Instance
    {
        // Found in the scene when asked before Awake, e.g. from another script's OnEnable.
        get { return instance ? instance : (instance = FindObjectOfType<InterfaceController>()); }
    }

    /// <summary>
    /// Raised with the panel or tab that has just been shown.
    /// </summary>
    public event GameObjectHandler onSetActiveInterfacePanel;

    public PlayerControls _playerControls;
    public GameObject[] panels;
    public GameObject PlayerCanvas;
    public GameObject[] PlayerTabs;
    public GameObject InventroyTab;
    public GameObject containerInventory;
    public GameObject healButton;
    public Text arrowText;
    public Image damageIndicator;
    public Toggle runToggle;
    public Toggle crouchToggle;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the panel at index and hides the others.
    /// </summary>
    public void SetActivePanel(int index)
    {
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].SetActive(i == index);
        }
        onSetActiveInterfacePanel?.Invoke(panels[index]);
    }

    /// <summary>
    /// Shows one of PlayerTabs and hides the others.
    /// </summary>
    public void SetActiveTab(GameObject tab)
    {
        foreach (GameObject playerTab in PlayerTabs)
        {
            playerTab.SetActive(playerTab == tab);
        }
        onSetActiveInterfacePanel?.Invoke(tab);
    }

    /// <summary>
    /// True for the player canvas and its tabs.
    /// </summary>
    public bool IsPlayerPanel(GameObject panel)
    {
        return panel == PlayerCanvas || System.Array.Exists(PlayerTabs, tab => tab == panel);
    }

    /// <summary>
    /// Hides the attack button while attacking is locked, e.g. while an item is being placed.
    /// </summary>
    public void LockAttack(bool state)
    {
        _playerControls.hit.SetActive(!state);
    }

    public void SetActiveHealButton(bool state)
    {
        healButton.SetActive(state);
    }
}
