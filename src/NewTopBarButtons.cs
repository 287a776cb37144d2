/*
 * Runs the top bar's expandable column of buttons and their click handlers, exposed through a
 * static Instance. ListButton[0] stays fixed. ShowBtn reveals entries 1 to n-1 one every 0.1
 * seconds, each starting at its predecessor's Y and sliding to -150 times its index. HideBtn
 * slides them back one slot and deactivates them in reverse order. Both coroutines lock BtnShow
 * while running so clicks cannot overlap them, and isShow picks which one a click starts; Start
 * collapses the column first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NewTopBarButtons : MonoBehaviour
{
    public static NewTopBarButtons Instance { get; private set; }
    public List<RectTransform> ListButton;
    public Button BtnShow, BtnShop, BtnUpload, BtnFeedback, BtnNoti;
    public Image[] ImgNoti;
    public bool isShow = false;

    void Awake()
    {
        // Only the first instance is kept; later ones leave Instance unchanged.
        if (Instance == null)
            Instance = this;
    }

    void Start()
    {
        StartCoroutine(HideBtn());
        BtnShow.ZalvevikAddListener(BtnShow_Click);
        BtnShop.ZalvevikAddListener(BtnShop_Click);
        BtnUpload.ZalvevikAddListener(BtnUpload_Click);
        BtnFeedback.ZalvevikAddListener(BtnMail_Click);
        BtnNoti.ZalvevikAddListener(BtnNoti_Click);
    }

    public void BtnShow_Click()
    {
        Sounds.PlaySound(SoundAudio.ButtonClicked);
        if (!isShow)
        {
            StartCoroutine(ShowBtn());
        }
        else
        {
            StartCoroutine(HideBtn());
        }
    }

    public IEnumerator ShowBtn()
    {
        isShow = true;
        BtnShow.interactable = false;
        // HideBtn leaves the last entry parked and visible at slot 1, so it is hidden before the
        // column unfolds; the loop reactivates it. With four entries, entries 1 to 3 end at Y
        // -150, -300 and -450.
        ListButton[ListButton.Count - 1].gameObject.SetActive(false);

        for (int i = 1; i < ListButton.Count; i++)
        {
            ListButton[i].gameObject.SetActive(true);
            ListButton[i].anchoredPosition = new Vector3(-85, ListButton[i - 1].transform.localPosition.y, 0);
            ListButton[i].DOAnchorPosY(-150 * i, 0.1f);
            yield return new WaitForSeconds(0.1f);
        }
        BtnShow.interactable = true;
        ImgNoti[0].gameObject.SetActive(false);
    }

    public IEnumerator HideBtn()
    {
        isShow = false;
        BtnShow.interactable = false;
        // With four entries, entry 3 slides to -300, then entry 2 to -150, then entry 1 to 0, each
        // deactivating when its tween ends.
        for (int i = ListButton.Count - 1; i >= 1; i--)
        {
            // The lambda captures a per-iteration copy of the button, so the callback hides the
            // button it was started for.
            RectTransform button = ListButton[i];
            button.DOAnchorPosY(-150 * (i - 1), 0.1f).OnComplete(() =>
            {
                button.gameObject.SetActive(false);
            });
            yield return new WaitForSeconds(0.1f);
        }
        // The last entry reappears at Y -150, so the collapsed bar shows entry 0 and that one
        // entry.
        ListButton[ListButton.Count - 1].anchoredPosition = new Vector3(-85, -150, 0);
        ListButton[ListButton.Count - 1].gameObject.SetActive(true);
        BtnShow.interactable = true;
        ImgNoti[0].gameObject.SetActive(false);
    }

    private void BtnShop_Click()
    {
        Sounds.PlaySound(SoundAudio.ShopOpen);
        ShopNotePanel.Instance.Active();
    }

    private void BtnNoti_Click()
    {
        FDPanel.Instance.Active();
        ImgNoti[1].gameObject.SetActive(false);
    }

    private void BtnUpload_Click()
    {
        Sounds.PlaySound(SoundAudio.IconClicked);
        NativeMusic.Instance.OpenMusicPlayer();    
    }

    private void BtnMail_Click()
    {
        Sounds.PlaySound(SoundAudio.ButtonClicked);
        MailBoxPanel.Instance.Active();
    }
}
