/*
 * Shows a gift notice that slides in from off-screen, holds for two seconds, slides back out and
 * destroys its own GameObject. SetUp fills the icon, gift name and sender avatar before starting
 * the Run coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SendGiftView : MonoBehaviour
{
    public AvatarBox avatarBox;
    public Text nameGift;
    public Image icon;
    public RectTransform rectTransform;

    public void SetUp(string idSend, string urlSend, string idGift)
    {
        rectTransform.anchoredPosition = new Vector2(-550, -400);
        icon.sprite = LoadIcons.Instance.GetIcon("" + idGift);
        nameGift.text = "" + GiftManager.Instance.GetInfoGift(idGift).name;
        avatarBox.UpdateData(idSend, urlSend);
        icon.SetNativeSize();
        RunGift();
    }

    public void RunGift()
    {
        StartCoroutine(Run());
    }

    IEnumerator Run()
    {

        rectTransform.DOAnchorPosX(100, 0.5f).SetEase(Ease.OutBack);
        yield return new WaitForSeconds(2);

        rectTransform.DOAnchorPosX(-550, 0.5f).SetEase(Ease.InBack);
        // This 0.75 s wait outlasts the 0.5 s exit tween, so the object is destroyed only after it
        // has slid off.
        yield return new WaitForSeconds(0.75f);
        Destroy(gameObject);
    }
}
