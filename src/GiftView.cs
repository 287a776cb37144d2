/*
 * Hosts the gift picker: a scroller over GiftManager's gift list, a send button and a close
 * button. A static currentSelectedGift is set whenever any row's Get button fires. Sending checks
 * the player's gems against the gift price and asks GiftManager to send to the current quick-match
 * contact; on success it spawns a SendGiftView animation and records an analytics event. An
 * incoming gift with a known id starts a contact lookup, whose callback spawns the same animation
 * for the sender. onShow opens the picker and onClose hides it.
 */
using System.Collections.Generic;
using System;
using UnityEngine.Events;
using EnhancedUI.EnhancedScroller;

using UnityEngine;
using UnityEngine.UI;

public class GiftView : BaseView, IEnhancedScrollerDelegate
{
    public EnhancedScroller myScroller;
    public GiftItem giftItem;
    public Button closeBtn;
    public Button sendGiftBtn;
    public GameObject scrollGift;
    public Text valueCoin;
    public SendGiftView sendGiftView;

    /// <summary>
    /// Evaluated on each access, so the scroller reads GiftManager.Gifts as it is at that moment.
    /// </summary>
    private IList<GiftManager.Gift> _data => GiftManager.Instance.Gifts;
    /// <summary>
    /// Static, so the selection is shared by every GiftView and read by GiftItem.SetData to
    /// re-highlight recycled rows.
    /// </summary>
    public static GiftManager.Gift currentSelectedGift;

    void Awake()
    {
        myScroller.Delegate = this;
    }

    protected override void OnInit()
    {
        base.OnInit();
        // Gives the content a centred pivot, and the list stays hidden until onShow.
        myScroller.ScrollRect.content.pivot = new Vector2(0.5f, 0.5f);
        scrollGift.SetActive(false);
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        closeBtn.onClick.AddListener(onClose);
        GiftItem.OnClickGetBtn += HandleClickGetBtn;

        sendGiftBtn.onClick.AddListener(BtnSendGift_Click);
        // Removed in OnRemoveEvent; the handler still checks IsAlive before touching the view.
        GiftManager.Instance.ReceiveGiftHandler += HandleReceiveGiftHandler;
    }

    private void HandleReceiveGiftHandler(GiftManager.ReceiveGiftData data)
    {

        // A gift whose id GiftManager cannot resolve is dropped before any contact lookup.
        if (GiftManager.Instance.GetInfoGift(data.gift_id) == null)
            return;

        ContactStorage.Instance.GetContact(data.from_id, (ContactData contact) =>
        {
            if (!GameUtils.IsAlive(this))
                return;
            if (contact != null)
            {
                var sendGift = Instantiate(sendGiftView, Vector3.zero, Quaternion.identity, transform);
                sendGift.SetUp(contact.id, contact.avatarURL, data.gift_id);
            }
        });



    }

    private void HandleClickGetBtn(GiftManager.Gift gift)
    {
        currentSelectedGift = gift;
        valueCoin.text = gift.price.ToString();
        // Raised after the selection is stored. Each GiftItem turns its background white on this
        // event, and the clicked row then sets its own highlight.
        OnActionCallClickGiftItem?.Invoke();
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        closeBtn.onClick.RemoveListener(onClose);
        GiftItem.OnClickGetBtn -= HandleClickGetBtn;
        sendGiftBtn.onClick.RemoveListener(BtnSendGift_Click);
        GiftManager.Instance.ReceiveGiftHandler -= HandleReceiveGiftHandler;
    }

    protected override void OnActive()
    {
        base.OnActive();
    }

    void onClose()
    {
        scrollGift.SetActive(false);
        sendGiftBtn.gameObject.SetActive(false);
    }

    public void onShow(UnityAction onClose)
    {

        // The parameter shadows the onClose method, so this removes and re-adds the caller's
        // action; repeated onShow calls with the same action register it only once.
        closeBtn.onClick.RemoveListener(onClose);
        closeBtn.onClick.AddListener(onClose);
        scrollGift.SetActive(true);
        sendGiftBtn.gameObject.SetActive(true);
    }


    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return _data.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return 270;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        GiftItem cellView = scroller.GetCellView(giftItem) as GiftItem;

        cellView.SetData(_data[dataIndex]);
        return cellView;
    }

    public static Action OnActionCallClickGiftItem = delegate () { };
    public void BtnSendGift_Click()
    {
        //chon gift truoc khi an
        if (currentSelectedGift != null)
        {
            // Example: with 50 gems, a gift priced 80 stops here with an alert, and no send
            // request is made.
            if (PlayerManager.Instance.Player.gem < currentSelectedGift.price)
            {
                Extension.ShowAlert("Not enough gold to send gift");
                return;
            }
            GiftManager.Instance.SendGift(currentSelectedGift.id, VideoQuickMatchManager.Instance.Contact.id, (bool isSend) =>
            {
                if (isSend)
                {
                    if (GameUtils.IsAlive(this))
                    {
                        var sendGift = Instantiate(sendGiftView, Vector3.zero, Quaternion.identity, transform);
                        sendGift.SetUp(PlayerManager.Instance.Player.id, PlayerManager.Instance.Player.avatarLink, currentSelectedGift.id);
                    }
                    // Tracked on every successful send, even when the view is gone and no
                    // animation was spawned.
                    SingletonMono<AnalyticManager>.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.SEND_GIFT, new AnalyticManager.AnalyticData[] {
                        new AnalyticManager.AnalyticData("gift_id", currentSelectedGift.id)
                    });
                }
            });
        }
        else
        {
            Extension.ShowAlert("Select a gift to send");
        }
    }
}
