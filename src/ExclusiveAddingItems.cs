using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public static class ExclusiveAddingItems
{
    /// <summary>
    /// Coroutine that fades the graphic's alpha from 0 to 1 (fadeIn) or from 1 to 0 over duration
    /// seconds of game time; the colour itself is kept.
    /// </summary>
    public static IEnumerator AlphaFade(Graphic graphic, bool fadeIn, float duration = 1f)
    {
        Color color = graphic.color;
        for (float t = 0; t < duration; t += Time.deltaTime)
        {
            color.a = fadeIn ? t / duration : 1f - t / duration;
            graphic.color = color;
            yield return null;
        }
        color.a = fadeIn ? 1f : 0f;
        graphic.color = color;
    }
}
