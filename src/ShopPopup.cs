/*
 * Fetches shop packs from the GameSparks server, shows them in fixed ShopItem slots and handles
 * purchases. OnShow sends the shop-detail request. Its callback parses the first five
 * retail_products entries into ShopData, then onLoadUI copies them into shopItems and hides the
 * loading panel. A click reaches onClickBuyProduct through the static ShopItem.buyProductClicked
 * event. Like-priced packs go to a server request when the balance allows. Other packs start a
 * store purchase, with loadingBuyPanel shown until buyProductOnStoreEvent reports the result.
 */
using System.Collections;
using System.Collections.Generic;
using Zalvevik.Common.Popup;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShopPopup : BasePopup
{
    public GameObject packItemObj;
    public GameObject loadingPanel;
    public GameObject loadingBuyPanel;
    public Transform container;
    public ShopItem[] shopItems;
    /// <summary>
    /// Reused across shows and cleared before each refill, so entries from an earlier show do not
    /// pile up.
    /// </summary>
    List<ShopData> listShopData = new List<ShopData>();

    public override string PopupName
    {
        get
        {
            return "Shop";
        }
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        // buyProductClicked is static, so this subscription must be undone in OnRemoveEvent, or a
        // hidden popup keeps handling clicks.
        ShopItem.buyProductClicked += onClickBuyProduct;
        ShopManagerGS.Instance.buyProductOnStoreEvent.AddListener(OnBuyCompleteHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        ShopItem.buyProductClicked -= onClickBuyProduct;
        ShopManagerGS.Instance.buyProductOnStoreEvent.RemoveListener(OnBuyCompleteHandler);
    }

    protected override void OnShow(object data)
    {
        base.OnShow(data);
        onGetDataShop();

        AnalyticManager.Instance.TrackingFunnel(AnalyticManager.FunnelType.FUNNEL_VISIT_SHOP, 0, false);
    }

    void OnBuyCompleteHandler(bool isSuccess)
    {
        // Hides the purchase spinner for both success and failure.
        loadingBuyPanel.SetActive(false);
        if (isSuccess)
        {
            SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.btn_buy_item);
            Debug.Log("failed " + PlayerManager.Instance.Player.gem);
            Model.Instance.SetBuyUser();
        }
        else
        {
            Debug.Log("failed");
        }
    }

    void onLoadUI()
    {
        // shopItems is indexed in step with listShopData, so it needs at least as many slots as
        // there are parsed packs.
        for (int i = 0; i < listShopData.Count; i++)
        {
            shopItems[i].SetData(listShopData[i]);
        }

        loadingPanel.SetActive(false);
    }

    void onGetDataShop()
    {
        new LogEventRequest_getShopDetail().Send((res) =>
        {
            // On an error response nothing changes and the loading panel stays visible.
            if (!res.HasErrors)
            {
                Debug.Log("onGetDataShop Success !!!");
                listShopData.Clear();
                List<GSData> listPack = res.ScriptData.GetGSDataList("retail_products");
                // Only the first five packs are used; the response must contain at least five
                // entries.
                for (int i = 0; i < 5; i++)
                {
                    var message = listPack[i].JSON;
                    IDictionary<string, object> parsedJSON = (IDictionary<string, object>)GameSparks.Core.GSJson.From(message);
                    listShopData.Add(getItem(parsedJSON));
                }
                onLoadUI();
            }
        });
    }

    /// <summary>
    /// Reads each field by its key; the server's Gold value goes into gem. Enum.Parse is
    /// case-sensitive here, so the currency string must match a Currency member name exactly, or
    /// the parse throws.
    /// </summary>
    ShopData getItem(IDictionary<string, object> parsedJSON)
    {
        ShopData item = new ShopData();
        item.pack_id = parsedJSON["pack_id"].ToString();
        item.pack_name = parsedJSON["pack_name"].ToString();
        item.gem = int.Parse(parsedJSON["Gold"].ToString());
        item.price = float.Parse(parsedJSON["price"].ToString());
        string currencyName = parsedJSON["currency"].ToString();

        Debug.LogError(currencyName);
        item.currency = (Currency)System.Enum.Parse(typeof(Currency), currencyName);
        item.discount_text = parsedJSON["discount_text"].ToString();

        return item;
    }

    void onClickBuyProduct(ShopData data)
    {
        Debug.Log("buy id: " + data.pack_id);
        // For example, a pack priced 50 is sent to the server when the player has 60 likes, and
        // shows an alert when they have 40.
        if (data.currency == Currency.like)
        {
            if (PlayerManager.Instance.Player.like >= data.price)
            {
                onBuyProductLike(data);
            }
            else
            {
                Debug.Log("not enough like!!!");
                Extension.ShowAlert("You not enough like");
            }
        }
        else
        {
            Debug.Log("usd");
            loadingBuyPanel.SetActive(true);
            ShopManagerGS.Instance.BuyProductInStoreID(data.pack_id);
        }
    }

    void onBuyProductLike(ShopData data)
    {
        // The server's isSucess flag is only logged; the balance is not adjusted in this method.
        new LogEventRequest_BuyProductByLike().Set_pack_id(data.pack_id).Send((res) =>
        {
            if (!res.HasErrors)
            {
                bool isSucess = res.ScriptData.GetBoolean("isSucess").Value;
                if (isSucess)
                {
                    Debug.Log("buy success");
                }
                else
                {
                    Debug.Log("not enough like!!!");
                }
            }
        });
    }
}

public class ShopData
{
    public string pack_id;
    public string pack_name;
    public int gem;
    public float price;
    public Currency currency;
    public string discount_text;
}
