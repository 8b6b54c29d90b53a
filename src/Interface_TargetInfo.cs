/*
 * Shows a target's name and fill bar for five seconds. SetInto writes the values and restarts a
 * timer that hides the elements afterwards. Hiding only disables the three UI components and
 * leaves the object active.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Interface_TargetInfo : MonoBehaviour
{
    public static Interface_TargetInfo instance;

    [SerializeField]
    private Text targetName;
    [SerializeField]
    private Image backGroung;
    [SerializeField]
    private Image fillBar;

    private EnvironmentObject _target;

    public EnvironmentObject target { set { _target = value; } }

    IEnumerator disable;

    void Awake()
    {
        instance = this;

        disable = Disable();
        StartCoroutine(disable);
    }

    void OnEnable()
    {
        SetActive(false);
    }

    public void SetInto(float fill, string name)
    {
        gameObject.SetActive(true);
        SetActive(true);

        fillBar.fillAmount = fill;
        targetName.text = name;

        // Stopping the previous timer makes each call restart the full five-second display.
        if (disable != null) StopCoroutine(disable);

        disable = Disable();
        StartCoroutine(disable);
    }

    IEnumerator Disable()
    {

        yield return new WaitForSeconds(5);

        SetActive(false);
    }

    private void SetActive(bool state)
    {
        backGroung.enabled = state;
        fillBar.enabled = state;
        targetName.enabled = state;
    }
}
