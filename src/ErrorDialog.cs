using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Modal message for a failed action. The message comes from the "Error." language keys; the
/// confirm button runs the action given with the error, the cancel button closes the dialog.
/// </summary>
public class ErrorDialog : MonoBehaviour
{
    public enum ErrorType { CraftFail, CraftSkip, NotEnoughtMoney, NoIngredients, CantPlace, EmptyCraftRecepie, HookLosed, RewardNotReady }

    /// <summary>
    /// onlyCansel shows the dialog with the cancel button alone.
    /// </summary>
    public enum ActionType { onlyCansel }

    static ErrorDialog instance;

    public static ErrorDialog Instance
    {
        get { return instance ? instance : (instance = FindObjectOfType<ErrorDialog>()); }
    }

    [SerializeField]
    private GameObject panel;
    [SerializeField]
    private Text title;
    [SerializeField]
    private Text message;
    [SerializeField]
    private GameObject confirmButton;

    private Action onConfirm;

    void Awake()
    {
        instance = this;
    }

    public void SetError(ErrorType type, ActionType action)
    {
        Show(type, null);
    }

    public void SetError(ErrorType type, Action onConfirm)
    {
        Show(type, onConfirm);
    }

    void Show(ErrorType type, Action action)
    {
        onConfirm = action;
        title.text = Localization.GetValueWithinCategory("Error.", "Title");
        message.text = Localization.GetValueWithinCategory("Error.", type.ToString());
        confirmButton.SetActive(action != null);
        SetActive(true);
        Debug.Log("Error: " + message.text);
    }

    /// <summary>
    /// Wired to the confirm button. The action closes the dialog itself when it is done with it.
    /// </summary>
    public void Confirm()
    {
        if (onConfirm != null)
            onConfirm();
    }

    public void SetActive(bool state)
    {
        panel.SetActive(state);
    }
}
