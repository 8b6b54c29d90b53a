/*
 * A thin view: each setter writes straight to one inspector-assigned reference and keeps no state,
 * so the setters can be called in any order.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows ContentManager's download state: title, message, progress bar and the play button.
/// </summary>
public class ContentDownloadIndicator : MonoBehaviour
{
    [SerializeField]
    private GameObject canvas;
    [SerializeField]
    private GameObject playButton;
    [SerializeField]
    private Image progress;
    [SerializeField]
    private Text title;
    [SerializeField]
    private Text message;

    public void SetCanvas(bool state)
    {
        canvas.SetActive(state);
    }

    public void SetPlayable(bool state)
    {
        playButton.SetActive(state);
    }

    /// <summary>
    /// Image.fillAmount runs from 0 to 1, so pass a fraction: 0.25 fills a quarter of the bar.
    /// </summary>
    public void SetProgress(float progress)
    {
        this.progress.fillAmount = progress;
    }

    public void SetMessage(string message)
    {
        this.message.text = message;
    }

    public void SetTitle(string title)
    {
        this.title.text = title;
    }
}
