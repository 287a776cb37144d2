/*
 * Shows one emoji icon in a scroller cell and, on tap, plays that emoji and logs a usage analytics
 * event. Passing null hides the first child, so an empty slot shows nothing.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public class VideoEmojiItem : EnhancedScrollerCellView
{
    public Image iconImg;
    public Button useBtn;


    private Emoji data;
    public void SetData(Emoji data)
    {
        if (data == null)
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(false);

            return;
        }
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        
        this.data = data;
        iconImg.sprite = LoadIcons.Instance.GetIcon(data.id);
        // Cells are reused by the scroller, so the old handler is dropped before the new one is
        // added.
        useBtn.onClick.RemoveAllListeners();
        useBtn.onClick.AddListener(onTapClick);
    }
    private void onTapClick()
    {
        FaceCore.Instance.PlayEmoji(data.name);
        AnalyticManager.Instance.EventTracking(
            AnalyticManager.EventTrackingFaceConnect.USE_VIMOJI,
            new AnalyticManager.AnalyticData("vimoji", data.name)
        );
    }
}
/// <summary>
/// id selects the icon through LoadIcons, and name is passed to playback and analytics.
/// </summary>
[System.Serializable]
public class Emoji
{
    public string id;
    public string name;
}
