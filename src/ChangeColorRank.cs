/*
 * Tints each rank image to the colour of the current hit rating whenever FaceDanceManager raises
 * OnChange; the handler is subscribed only while the component is enabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChangeColorRank : MonoBehaviour
{

    public ColorTrail colorTrail;
    public Image[] pos;

    private void OnEnable()
    {
        FaceDanceManager.OnChange += ChangeColor;
    }

    private void OnDisable()
    {
        FaceDanceManager.OnChange -= ChangeColor;
    }

    void ChangeColor()
    {
        // White stays as the fallback when colorCurrent matches none of the five cases.
        Color color = Color.white;
        switch (FaceDanceManager.colorCurrent)
        {
            case ColorCurrent.perfectColor:
                color = colorTrail.perfectColor;
                break;
            case ColorCurrent.exellentColor:
                color = colorTrail.exellentColor;
                break;
            case ColorCurrent.greatColor:
                color = colorTrail.greatColor;
                break;
            case ColorCurrent.coolColor:
                color = colorTrail.coolColor;
                break;
            case ColorCurrent.okColor:
                color = colorTrail.okColor;
                break;
        }
        foreach (Image item in pos)
        {
            // Each image fades to the new colour over one second through a LeanTween tween on its
            // RectTransform.
            LeanTween.color(item.GetComponent<RectTransform>(), color, 1);
        }
      
    }

}
