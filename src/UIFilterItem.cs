/*
 * One entry of the filter grid: Init binds a ConfigFilterRecord, shows its icon and lock state,
 * and may schedule an automatic pick of the set that matches the current song. An accepted click
 * loads the filter, or every child of a set, into VisageFilterController, refreshes the remove
 * buttons in UIFilterModelRemove, rewires the shared buy button on UISceneFilter to this item and
 * moves the selection highlight here. Buying takes coins, unlocks the filter and, for a set, each
 * id in its package, then has UISceneFilter recheck which sets are fully owned. Init must run
 * before any click, since the handlers read info.
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// control filter item in filter menu 
/// </summary>
public class UIFilterItem : MonoBehaviour
{
    public UISceneFilter controller;

    public Image iconImg;
    public Image boderImg;
    public Image selectImg;
    public Button btn;
    public UISGToggle unlockField;

    public GameObject iconLockPremium, iconLockSet;
    public Color unlockColor;

    public Color selectFilterColor;

    /// <summary>
    /// Record bound by the last Init; OnButtonClick skips its main work while this is null.
    /// </summary>
    private ConfigFilterRecord info;

    //init item with filter config
    public void Init(ConfigFilterRecord info)
    {
        this.info = info;

        iconImg.sprite = SingletonMono<UIFilterLoadIcon>.Instance.GetIcon(info.id, false);

        // Free filters (price 0) are added to the unlocked ids here, so the ownership check below
        // treats them as owned.
        if (info.coin == 0)
        {
            SingletonMono<CoinManager>.Instance.AddUnlockId(info.id);
        }

        unlockField.Show();

        // Owned filters show no lock marker and the others show the set lock marker; the premium
        // marker is hidden in both branches.
        if (SingletonMono<CoinManager>.Instance.CheckUnlockModel(info.id))
        {
            iconLockPremium.SetActive(false);
            iconLockSet.SetActive(false);
        }
        else
        {
            iconLockSet.SetActive(true);
            iconLockPremium.SetActive(false);
        }

        Interactable = true;

        boderImg.color = unlockColor;

        // Set records use ids of 400 plus the song's setFilter, e.g. setFilter 3 selects the item
        // with id 403; a setFilter of 0 or less never triggers this.
        if (GameManager.CurrentSong.setFilter > 0 && info.id == GameManager.CurrentSong.setFilter + 400)
        {
            Debug.LogError("click" + info.id);
            // Invoke calls ChoseSetFilter by name on this component one second later, not right
            // away.
            Invoke("ChoseSetFilter", 1);
        }
    }

    private void ChoseSetFilter()
    {
        // isChoseSet lives on UISceneFilter and is reset in its Start, so the automatic pick
        // happens at most once per scene even when scrolling rows call Init on the item again.
        if (!SingletonMono<UISceneFilter>.Instance.isChoseSet)
        {
            OnButtonClick();
            SingletonMono<UISceneFilter>.Instance.isChoseSet = true;
        }
    }

    /// <summary>
    /// when a item in list filter clicked
    /// </summary>
    public void OnButtonClick()
    {
        // isTouchOne is false while two or more fingers touch the screen, so multi-touch gestures
        // do not change the filter.
        if (info != null && UISceneFilter.isTouchOne)
        {
            Sounds.PlaySound(SoundAudio.FilterClick);
            // A set replaces everything: all filters and remove buttons are cleared, then
            // CheckSetFilter loads each child. A face filter also clears first; other categories
            // are added on top of what is already loaded.
            if (info.category == FilterCategory.Set)
            {
                SingletonMono<UISceneFilter>.Instance.onRemoveAll();
                CheckSetFilter(info.id);
            }
            else
            {
                if (info.category == FilterCategory.Face)
                {
                    //set all item false first
                    SingletonMono<UISceneFilter>.Instance.onRemoveAll();
                }

                // The second argument passes whether the filter is owned, so locked filters are
                // loaded as well.
                SingletonMono<VisageFilterController>.Instance.Load(info, SingletonMono<CoinManager>.Instance.CheckUnlockModel(info.id));
                SingletonMono<UIFilterModelRemove>.Instance.onCheckButtonRemove(info);
            }

            //buy button
            Button buyBtn = SingletonMono<UISceneFilter>.Instance.buyBtn;
            // The buy button is shared by all items, so old listeners are removed first; without
            // this, one press would buy every filter clicked earlier.
            buyBtn.onClick.RemoveAllListeners();
            if (!SingletonMono<CoinManager>.Instance.CheckUnlockModel(info.id))
            {
                buyBtn.gameObject.SetActive(true);
                buyBtn.onClick.AddListener(onBuyFilter);
                SingletonMono<UISceneFilter>.Instance.priceFilterTxt.text = info.coin.ToString();
            }
            else
            {
                buyBtn.gameObject.SetActive(false);
            }

            //remove old item selected
            if (SingletonMono<UISceneFilter>.Instance.currentFilter != null)
            {
                // currentFilter holds the highlight object of the previously selected item; it is
                // hidden before this item's highlight is shown and stored in its place.
                SingletonMono<UISceneFilter>.Instance.currentFilter.gameObject.SetActive(false);
            }

            selectImg.gameObject.SetActive(true);
            // The same selection is reported twice, as a Facebook app event and as a Fabric
            // Answers search, with name, type, price and ownership.
            FB.LogAppEvent(
              AppEventName.Searched,
              null,
              new Dictionary<string, object>() { { "Content Name", info.name }, { "filter_type", info.type }, { "filter_coin", info.coin }, { "is_bought", SingletonMono<CoinManager>.Instance.CheckUnlockModel(info.id).ToString() } });
            SingletonMono<UISceneFilter>.Instance.currentFilter = selectImg.gameObject;

            string filterName = info.name;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("filter_name", info.name);
            parameters.Add("filter_type", info.type.ToString());
            parameters.Add("filter_coin", info.coin.ToString());
            parameters.Add("is_bought", SingletonMono<CoinManager>.Instance.CheckUnlockModel(info.id).ToString());
            Fabric.Answers.Answers.LogSearch(filterName, parameters);
        }

        // Runs on every call, including when the click was ignored.
        FireBaseRemoteConfig.instant.HidePanelFilterAB();
    }

    /// <summary>
    /// Pays for info when the coin balance covers its price; otherwise it offers a rewarded ad for
    /// a small gap or opens the coin shop.
    /// </summary>
    private void onBuyFilter()//if user press buy button
    {
        Debug.Log("buy filter ");
        //if already have enough coins
        if (SingletonMono<CoinManager>.Instance.GetCoin() >= info.coin)
        {
            Sounds.PlaySound(SoundAudio.BuySuccess);
            // The unlock is recorded before any coins are taken; the deduction below runs only if
            // CheckUnlockModel then reports the id as owned.
            SingletonMono<CoinManager>.Instance.AddUnlockId(info.id);
            if (info.type == 2) // a set: FaceEffect.Set in the older version's enum (Item, Mesh, Set)
            {
                // For a set, the package is a comma-separated id list such as "12,105,230"; each
                // entry goes through int.Parse, which throws on non-numeric text.
                string[] idlist = info.package.Split(',');
                foreach (string id in idlist)
                {
                    SingletonMono<CoinManager>.Instance.AddUnlockId(int.Parse(id));
                }
            }

            if (SingletonMono<CoinManager>.Instance.CheckUnlockModel(info.id))
            {
                //unlock
                SingletonMono<CoinManager>.Instance.AddCoin(-info.coin);
                SingletonMono<UISceneFilter>.Instance.buyBtn.gameObject.SetActive(false);
                iconLockPremium.SetActive(false);
                iconLockSet.SetActive(false);
                // Coins are already deducted at this point; a bought set clears every loaded
                // filter before its children are loaded, while a single filter is loaded on its
                // own.
                if (info.type == 2) // a set
                {
                    SingletonMono<UISceneFilter>.Instance.onRemoveAll();
                    CheckSetFilter(info.id);
                }
                else
                {
                    SingletonMono<VisageFilterController>.Instance.Load(info);
                }
            }

            // Runs even when nothing new was unlocked, so any set whose children are now all owned
            // is marked unlocked too.
            SingletonMono<UISceneFilter>.Instance.CheckSetFilterUnlock();

            FB.LogAppEvent(
            AppEventName.InitiatedCheckout,
            null,
            new Dictionary<string, object>() { { "filter_name", info.name }, { "filter_type", info.category }
            , { "filter_coin", info.coin }, { "is_bought", SingletonMono<CoinManager>.Instance.CheckUnlockModel(info.id).ToString() } });
            string filterName = "StartCheckoutCoin";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("filter_name", info.name);
            parameters.Add("filter_type", info.category);
            parameters.Add("filter_coin", info.coin);
            parameters.Add("is_bought", SingletonMono<CoinManager>.Instance.CheckUnlockModel(info.id).ToString());
            Fabric.Answers.Answers.LogCustom(filterName, parameters);

        }
        else // neu k du coin nhay qua cuanh watch hoac mua them coin
        {
            //watch reward
            if (info.coin - SingletonMono<CoinManager>.Instance.GetCoin() <= 12)
            {
                // Gap test: a price of 50 with 40 coins gives a gap of 10, which is 12 or less, so
                // the watch-ad popup opens; with 30 coins the gap is 20 and the coin shop opens
                // instead.
                SingletonMono<PopupConfirmPanel>.Instance.Active(SGLocalizationManager.GetString("TXT_WATCH"),
                 SGLocalizationManager.GetString("TXT_CONTENT_WATCH"), true
                    , delegate
                    {
                        Sounds.PlaySound(SoundAudio.ButtonClicked);
                        SingletonMono<PopupConfirmPanel>.Instance.board.gameObject.SetActive(false);
                        GameManager.hasOtherPopupShown = false;
                        BlackPanel.Stop();
                        // The confirm action closes the popup, clears the popup flag and the black
                        // overlay, then starts a rewarded ad; the cancel action closes the popup
                        // with its effect.
                        SingletonMono<AdsManager>.Instance.ShowReward(false);
                    }, null, delegate
                    {
                        SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect();
                    }, false, SGLocalizationManager.GetString("WATCH"), SGLocalizationManager.GetString("NO"));
            }
            else//shop coin
            {
                SingletonMono<ShopNotePanel>.Instance.Active(true);
            }
            Debug.Log("not enough coin");
        }
    }

    /// <summary>
    /// Loads every child filter of a set into VisageFilterController and adds a remove button for
    /// each one.
    /// </summary>
    private void CheckSetFilter(int id)
    {
        //return if id filter smaller than 400 :param use this when user chose filter in shop
        if (id < 400)
        {
            return;
        }

        ConfigFilterRecord infoSet = null;

        // Linear search of the downloaded sets; infoSet is used below without a null check, so the
        // id has to be present in listSetFilter.
        foreach (var t in SingletonMono<FilterDowloadData>.Instance.listSetFilter)
        {
            if (id == t.id)
            {
                infoSet = t;
                break;
            }
        }

        string[] idlist = infoSet.package.Split(',');
        foreach (string id1 in idlist)
        {
            ConfigFilterRecord infoChild;
            int idInt = int.Parse(id1);
            // Id ranges pick the config table: above 300 universal, 201 to 300 event, 101 to 200
            // premium, 100 and below the base table; e.g. 250 and 300 both read configFilterEvent.
            if (idInt > 300)
            {
                infoChild = SGConfigManager.configFilterUniversal.GetItemById(idInt);
            }
            else if (idInt > 200)
            {
                infoChild = SGConfigManager.configFilterEvent.GetItemById(idInt);
            }
            else if (idInt > 100)
            {
                infoChild = SGConfigManager.configFilterPremium.GetItemById(idInt);
            }
            else
            {
                infoChild = SGConfigManager.configFilter.GetItemById(idInt);
            }

            // The ownership flag comes from the set's id, not the child's, so every child of the
            // set is loaded with the same flag.
            SingletonMono<VisageFilterController>.Instance.Load(infoChild, SingletonMono<CoinManager>.Instance.CheckUnlockModel(infoSet.id));
            SingletonMono<UIFilterModelRemove>.Instance.onCheckButtonRemove(infoChild);
            Debug.Log(infoChild.id);
        }
    }

    /// <summary>
    /// Wraps the button's interactable flag; UISceneFilter.SelectedItem sets it false on the
    /// selected item and true on the item it replaces.
    /// </summary>
    public bool Interactable
    {
        get { return btn.interactable; }
        set { btn.interactable = value; }
    }
}
