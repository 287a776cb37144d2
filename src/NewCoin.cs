/*
 * Keeps coin, heart and heart-timer texts in step with the user data held by
 * GameSparksLoginManager. Start subscribes to the coin and heart events. It opens the shop note
 * panel from the coin button, and the ShopHeart panel from the heart button through MenuManager
 * when present, otherwise OnlineManager. OnEnable refreshes the coin and heart text from stored
 * user info. OnDestroy replaces the shared event delegates with empty ones, dropping every
 * subscriber and not only this one.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class NewCoin : MonoBehaviour
{

    public Text TextValueCoin, TextValueHeart, TextValueStatus;
    public Button BtnCoin, BtnHeart;

    public void Start()
    {
        GameSparksLoginManager.Instance.OnActionChangeCoin += (obj) =>
        {
            ChangeCoin(obj);
        };

        BtnCoin.ZalvevikAddListener(() =>
        {
            Sounds.PlaySound(SoundAudio.ShopOpen);
            ShopNotePanel.Instance.Active();
        });

        BtnHeart.ZalvevikAddListener(() =>
        {
            if(!MenuManager.IsNull())
            {
                MenuManager.Instance.PanelManager.LoadPanel("ShopHeart", MenuManager.Instance.PanelManager.ListParent[0], true);
                TopBalance.Instance.Active();
            }
            else if(OnlineManager.Instance != null)
            {
                OnlineManager.Instance.PanelManager.LoadPanel("ShopHeart", OnlineManager.Instance.PanelManager.ListParent[0], true);
                TopBalance.Instance.Active();
            }
        });

        GameSparksLoginManager.Instance.userinfo.userInfoHeart.OnActionAddHeart += (heart, status) =>
        {
            ChangeBalance(heart, status);
        };

        GameSparksLoginManager.Instance.userinfo.userInfoHeart.OnActionCountTime += (time_heart, status) =>
        {
            CountTime(time_heart, status);
        };
    }

    void ChangeCoin(int coin)
    {
        // Ignores the passed value and shows the current total from CoinManager.
        TextValueCoin.text = CoinManager.Instance.GetCoin().ToString();
    }

    public void ChangeBalance(int heart, StatusHeart status)
    {
        TextValueHeart.text = heart.ToString();
    }

    public void CountTime(int time_heart, StatusHeart status)
    {
        if (status == StatusHeart.Full)
        {
            TextValueStatus.text = SGLocalizationManager.GetString("TXT_FULL");
        }
        else
        {
            // For example, 125 seconds shows as "2:05"; whole hours are not part of the text.
            TimeSpan t = TimeSpan.FromSeconds(time_heart);
            TextValueStatus.text = string.Format("{0:D1}:{1:D2}", t.Minutes, t.Seconds);
        }
    }

    void OnEnable()
    {
        TextValueCoin.text = GameSparksLoginManager.Instance.userinfo.coin.ToString();
        TextValueHeart.text = GameSparksLoginManager.Instance.userinfo.userInfoHeart.Heart.ToString();
    }

    void OnDestroy()
    {
        GameSparksLoginManager.Instance.userinfo.userInfoHeart.OnActionAddHeart = null;
        GameSparksLoginManager.Instance.userinfo.userInfoHeart.OnActionCountTime = null;



        // Leaves an empty delegate rather than null in place of the cleared handlers.
        GameSparksLoginManager.Instance.userinfo.userInfoHeart.OnActionAddHeart = delegate
        {
        };

        GameSparksLoginManager.Instance.userinfo.userInfoHeart.OnActionCountTime = delegate
        {
        };



        GameSparksLoginManager.Instance.OnActionChangeCoin = null;
        GameSparksLoginManager.Instance.OnActionChangeCoin = delegate
        {
        };
    }
}
