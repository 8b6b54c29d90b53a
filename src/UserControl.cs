using System;
using UnityEngine;

/// <summary>
/// The touch pad: turns the player's taps and HUD buttons into the static control events. A tap
/// on the screen attacks in aggressive mode and interacts otherwise.
/// </summary>
public class UserControl : MonoBehaviour
{
    static UserControl instance;

    public static UserControl Instance
    {
        get { return instance ? instance : (instance = FindObjectOfType<UserControl>()); }
    }

    public static event Action onUse;
    public static event Action onSetAim;
    public static event Action<bool> onSetSwim;
    public static event Action<bool> onSetRun;
    public static event Action<bool> onSetCrouch;
    public static event Action<bool> OnSetAgresive;
    public static event Action<int> onChangeSensetivity;

    [SerializeField]
    private bool isAgresive;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// A touch on the screen at screenPos, in pixels.
    /// </summary>
    public void OnTap(Vector2 screenPos)
    {
        if (isAgresive)
            PlayerAttack.OnClick(screenPos);
        else
            InteractionController.OnClick(screenPos);
    }

    public void Use()
    {
        onUse?.Invoke();
    }

    public void SetAim()
    {
        onSetAim?.Invoke();
    }

    public void SetRun(bool state)
    {
        onSetRun?.Invoke(state);
    }

    public void SetCrouch(bool state)
    {
        onSetCrouch?.Invoke(state);
    }

    public void SetSwim(bool state)
    {
        onSetSwim?.Invoke(state);
    }

    public void SetAgresive(bool state)
    {
        isAgresive = state;
        OnSetAgresive?.Invoke(state);
    }

    public static void SetSensetivity(int value)
    {
        onChangeSensetivity?.Invoke(value);
    }
}
