/*
 * Serializable struct grouping the scene objects Guider positions its pointer on, such as the zoom
 * slider and menu buttons.
 */
using UnityEngine;

// This is NOT MonoBehaviour
[System.Serializable]
public struct GuiderRef
{
    public RectTransform songScrollView;
    public GameObject expandBtn;
    public GameObject zoomSlider;
    public GameObject recordBtn;
    public RectTransform viewRecordBtn;
    public RectTransform backToMenuBtn;
    public RectTransform freeToPlayBtn;
    public RectTransform uploadMusicBtn;
    public RectTransform community;
}
