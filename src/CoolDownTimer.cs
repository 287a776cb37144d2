/*
 * Counts a millisecond value down by one second per tick and shows it as text and as a fill
 * fraction of a 24-hour span.
 */
using System;
using Zalvevik.Common.Popup;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

public class CoolDownTimer : BaseView
{
    [SerializeField] private Image imgProgress;
    [SerializeField] private Text timeText;
    private long currentTime;

    private double oldTime;
    /// <summary>
    /// 24 h in milliseconds is 86,400,000, so 43,200,000 remaining fills half the image.
    /// </summary>
    private long totalTime = 24 * 60 * 60 * 1000;

    public void Setup(long milisecond)
    {
        // Only stores the value; the display refreshes on the next one-second tick, whereas
        // SetData refreshes at once.
        currentTime = milisecond;
    }

    public void SetData(long time)
    {
        currentTime = time;
        UpdateTime();
    }

    private void UpdateTime()
    {
        if (timeText != null)
        {
            timeText.text = DateTimeHelper.ConvertTimeToString(currentTime);
            imgProgress.fillAmount = currentTime / (float) totalTime;
        }
    }

    private void Update()
    {
        if (Time.time - oldTime >= 1)
        {
            oldTime = Time.time;
            CountTime();
            UpdateTime();
        }
    }

    private void CountTime()
    {
        currentTime -= 1000;
    }
}
