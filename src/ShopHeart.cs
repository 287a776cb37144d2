/*
 * Heart shop panel that shows the time until the next heart or a full state, and lets the player
 * buy the missing hearts up to five at 4 coins each. Start sets the buy button text and layout
 * from the current heart count, and CountTimeHeart refreshes the timer and layout. The buy handler
 * either spends coins and refills the hearts, or closes the panel and opens a not-enough-coins
 * popup that can lead to the shop.
 */
using DG.Tweening;
using GameSparks.Api.Requests;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShopHeart : PanelObject
{
    public static ShopHeart Instance { get; private set; }
    public Button BtnExit, BtnBuy;
    public Text TextBtnBuy, TextTime, TextContent;
    public Transform LayoutHeart;
    public Image ImgCoin;
    public override void Awake()
    {
        base.Awake();
        // Only the first instance is kept in Instance; later ones leave it unchanged.
        if (Instance == null)
        {
            Instance = this;
        }
    }
    private void BtnBuy_Click()
    {
        Sounds.PlaySound(SoundAudio.ButtonClicked);
        // The price is kept negative so it can be passed to AddCoin as a deduction; for example, 2
        // hearts gives -4 * 3 = -12.
        int coin_heart_buy = -4 * (5 - GameSparksLoginManager.Instance.userinfo.userInfoHeart.Heart);

        // Negating the price turns it back into the number of coins needed, 12 in that example.
        if (CoinManager.Instance.GetCoin() < -coin_heart_buy)
        {
            // The panel is unloaded from whichever panel manager exists, the online one first and
            // then the menu one.
            if (OnlineManager.Instance != null)
            {
                OnlineManager.Instance.PanelManager.UnLoadPanel("ShopHeart", true, null);
            }
            else if (!MenuManager.IsNull())
            {
                MenuManager.Instance.PanelManager.UnLoadPanel("ShopHeart", true, null);
            }
            TopBalance.Instance.onExit();
            // One callback opens the shop note panel and closes the popup, while the other only
            // closes it; the message is formatted with coin_heart_buy, which is negative.
            SingletonMono<PopupConfirmPanel>.Instance.Active(SGLocalizationManager.GetString("NOT_ENOUGH"), string.Format(SGLocalizationManager.GetString("TXT_NOTENOUGHCOIN"), (coin_heart_buy)), true, () =>
            {
                SingletonMono<ShopNotePanel>.Instance.Active(false);
                SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(false, null);
            }, null, () =>
            {
                SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(true, null);
            }, false, SGLocalizationManager.GetString("BUY"), SGLocalizationManager.GetString("NO"));
        }
        else
        {
            BtnBuy.gameObject.SetActive(false);
            SingletonMono<CoinManager>.Instance.AddCoin(coin_heart_buy, false);
            // Adds exactly the missing hearts, which brings the count to five.
            GameSparksLoginManager.Instance.userinfo.userInfoHeart.IncreaseHeart(5 - GameSparksLoginManager.Instance.userinfo.userInfoHeart.Heart);
        }
    }
    public void CountTimeHeart(int time_heart, StatusHeart status)
    {
        if (status == StatusHeart.Full)
        {
            TextTime.text = SGLocalizationManager.GetString("TXT_FULL");
            TextContent.gameObject.SetActive(false);
            BtnBuy.gameObject.SetActive(false);
            ImgCoin.gameObject.SetActive(false);
            LayoutHeart.transform.localPosition = new Vector3(50, 275f, 0);
            TextTime.fontSize = 100;
        }
        else
        {
            TimeSpan t1 = TimeSpan.FromSeconds(time_heart);
            // Only minutes and seconds are shown, so hours are dropped: 3725 seconds is shown as
            // 2:05.
            TextTime.text = string.Format("{0:D1}:{1:D2}",  t1.Minutes, t1.Seconds);
            TextContent.gameObject.SetActive(true);
            BtnBuy.gameObject.SetActive(true);
            LayoutHeart.transform.localPosition = new Vector3(90, 275f, 0);
            TextTime.fontSize = 40;
        }
    }
    private void BtnExit_Click()
    {
        // Exit checks the menu manager first, the reverse of the order used by the buy handler.
        if (!MenuManager.IsNull())
        {
            MenuManager.Instance.PanelManager.UnLoadPanel("ShopHeart", true, null);
            TopBalance.Instance.onExit();    
        }
        else if (OnlineManager.Instance != null)
        {
            OnlineManager.Instance.PanelManager.UnLoadPanel("ShopHeart", true, null);
            TopBalance.Instance.onExit(); 
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        BtnExit.ZalvevikAddListener(BtnExit_Click);
        BtnBuy.ZalvevikAddListener(BtnBuy_Click);

        // Five or more hearts count as full; below that the button shows BTN_BUY plus the price,
        // so 3 hearts gives 4 * 2 = 8.
        if (GameSparksLoginManager.Instance.userinfo.userInfoHeart.Heart - 5 >= 0)
        {
            TextBtnBuy.text = SGLocalizationManager.GetString("TXT_FULL");
            TextTime.text = SGLocalizationManager.GetString("TXT_FULL");
            BtnBuy.interactable = false;
            TextContent.gameObject.SetActive(false);
            BtnBuy.gameObject.SetActive(false);
            ImgCoin.gameObject.SetActive(false);
            LayoutHeart.transform.localPosition = new Vector3(50, 275f, 0);
            TextTime.fontSize = 100;
        }
        else
        {
            TextBtnBuy.text = SGLocalizationManager.GetString("BTN_BUY") + " " + 4 * (5 - GameSparksLoginManager.Instance.userinfo.userInfoHeart.Heart);
            ImgCoin.gameObject.SetActive(true);
            BtnBuy.interactable = true;
            TextContent.gameObject.SetActive(true);
            BtnBuy.gameObject.SetActive(true);
            LayoutHeart.transform.localPosition = new Vector3(90, 275f, 0);
            TextTime.fontSize = 40;
        }
    }
}
