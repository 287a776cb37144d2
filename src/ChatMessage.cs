using DG.Tweening;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One bubble of the older friend chat (ChatScrollerController). The friend's first message of a
/// run shows his avatar; a message added while the window is open pops in.
/// </summary>
public class ChatMessage : EnhancedScrollerCellView
{
    private const float POP_TIME = 0.2f;

    public RectTransform bubble;
    public Text text;
    /// <summary>
    /// Only on the friend's bubbles.
    /// </summary>
    public Image avatar;

    public void SetData(ChatData data, Sprite avatarSprite, bool isPush)
    {
        text.text = data.Text;
        bubble.sizeDelta = new Vector2(data.Width, data.Height);

        if (avatar != null)
        {
            avatar.gameObject.SetActive(data.IsOther && isPush);
            avatar.sprite = avatarSprite;
        }

        bubble.DOKill();
        if (data.AnimationOn)
        {
            // Pops in once; a later reload shows it as it is.
            data.AnimationOn = false;
            bubble.localScale = Vector3.zero;
            bubble.DOScale(Vector3.one, POP_TIME).SetEase(Ease.OutBack);
        }
        else
        {
            bubble.localScale = Vector3.one;
        }
    }
}
