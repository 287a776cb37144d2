/*
 * Declares UiSingle, holding a hashtag image, a waveform panel and a time slider image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using AudioVisualizer;

[Serializable]
public struct UiSingle
{
    public Image hashtagImg;
    public PanelWaveform waveform;
    public Image timeSliderImg;
}
