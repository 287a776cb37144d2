using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class Utilities
{
    private const float PRESS_TIME = 0.08f;
    private const float FADE_TIME = 0.25f;

    /// <summary>
    /// A press bounce: the button shrinks to 90 % and springs back. With playSound the tap sound
    /// plays too.
    /// </summary>
    public static void AnimationButtonClick(Transform button, bool playSound = false)
    {
        button.DOKill();
        button.localScale = Vector3.one;
        button.DOScale(Vector3.one * 0.9f, PRESS_TIME).OnComplete(() =>
        {
            button.DOScale(Vector3.one, PRESS_TIME);
        });
        if (playSound && SoundManager.instance != null)
        {
            SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.btn_tap);
        }
    }

    public static void UnloadGameObject(GameObject obj)
    {
        UnityEngine.Object.Destroy(obj);
    }

    /// <summary>
    /// Seconds since 1970-01-01 UTC, in local time.
    /// </summary>
    public static DateTime TimeStampToDateTime(long seconds)
    {
        return DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime;
    }

    /// <summary>
    /// Shows the panel and fades it in through its CanvasGroup (added when missing).
    /// </summary>
    public static void FadeInPanel(GameObject panel, Action onComplete)
    {
        CanvasGroup canvasGroup = panel.GetComponent<CanvasGroup>();
        if (canvasGroup == null)
        {
            canvasGroup = panel.AddComponent<CanvasGroup>();
        }
        panel.SetActive(true);
        canvasGroup.alpha = 0f;
        canvasGroup.DOFade(1f, FADE_TIME).OnComplete(() =>
        {
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }

    /// <summary>
    /// Height of content laid out in text's font at the given width: the number of lines times
    /// lineHeight. A plain estimate: a glyph is taken as half the font size wide, and each line
    /// break in the content starts a new line.
    /// </summary>
    public static float CalculateLineHeight(Text text, string content, float width, float lineHeight)
    {
        float glyphWidth = Mathf.Max(1f, text.fontSize * 0.5f);
        int glyphsPerLine = Mathf.Max(1, Mathf.FloorToInt(width / glyphWidth));
        int lines = 0;
        foreach (string paragraph in (content ?? string.Empty).Split('\n'))
        {
            lines += Mathf.Max(1, Mathf.CeilToInt(paragraph.Length / (float)glyphsPerLine));
        }
        return lines * lineHeight;
    }
}
