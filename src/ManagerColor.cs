/*
 * Applies the next rainbow colour to the hashtag, the time slider and the waveform, then advances
 * a saved counter so that each call moves one colour along.
 */
using GameSparks.Core;
using UnityEngine;
using UnityEngine.UI;

public class ManagerColor : SingletonMono<ManagerColor>
{
    public Color[] rainBows;
    public  UiSingle uiSingle;
    public UiMulti uiMulti;
    
    public void OnChangeColor()
    {
        // The modulo wraps the saved counter; for example, a counter of 9 with 7 colours gives
        // index 2.
        int index = DataManager.GetInt(SaveTag.NumberColorCurrent, 0) % rainBows.Length;
        uiSingle.hashtagImg.color = rainBows[index];
        uiMulti.hashtagTxt.color = rainBows[index];
        uiSingle.timeSliderImg.color = rainBows[index];
        uiSingle.waveform.bottomColor = rainBows[index];
        uiSingle.waveform.topColor = rainBows[(index + 3)%rainBows.Length];
        uiSingle.waveform.Reset();
        index++;
        DataManager.SetInt(SaveTag.NumberColorCurrent, index);
    }
}
