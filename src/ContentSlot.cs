using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One downloadable content entry in the content list; its button opens the content's link.
/// </summary>
public class ContentSlot : MonoBehaviour
{
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text titleText;

    private string link;

    public void UpdateSlot(string name, string title, string link)
    {
        nameText.text = name;
        titleText.text = title;
        this.link = link;
    }

    public void OpenLink()
    {
        Application.OpenURL(link);
    }
}
