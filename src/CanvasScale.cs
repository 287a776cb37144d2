/*
 * Sets the sibling CanvasScaler at wake-up to scale with screen size, matching height when the
 * width-to-height ratio is above 0.5 and width otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasScale : MonoBehaviour
{
    void Awake()
    {
        SetScaleMode();
    }

    void SetScaleMode()
    {
        CanvasScaler cs = GetComponent<CanvasScaler>();
        cs.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
        cs.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
        float deviceWidth = Screen.width;
        float deviceHeight = Screen.height;

        float s = deviceWidth / deviceHeight;

        // For example, 1080x1920 gives 0.5625, so the match is 1 (height), while 720x1600 gives
        // 0.45, so the match is 0 (width).
        if (s > 0.5f)
        {
            cs.matchWidthOrHeight = 1;
        }
        else
        {
            cs.matchWidthOrHeight = 0;
        }
    }
}
