/*
 * Drives the filter selection scene: it builds the ordered list of filter records that UIFilterRow
 * reads by index, and holds the shared buy button and selection highlight that UIFilterItem uses.
 * Start logs tracking, restores coin and ad state, marks sets whose children are all owned as
 * unlocked, then loads the list. isTouchOne is refreshed every frame and gates item clicks.
 * OnPlayClick reports the chosen filters and loads the play scene through a transition.
 */
using Facebook.Unity;
using System.Linq;
using OneP.InfinityScrollView;
using System.Collections.Generic;
using System;
using System.Collections;
using Fabric.Answers;
using UnityEngine;
using UnityEngine.UI;

public class UISceneFilter : SingletonMono<UISceneFilter>
{
    public VisageFilterController visageController;
    public InfinityScrollView iScroll;
    public RectTransform scroll;
    /// <summary>
    /// Setting Category through the property also reloads the item list.
    /// </summary>
    private FilterCategory category;
    public BuyPanel buyPanelScript;
    public GameObject btnBack;
    public GameObject itemPrefab;

    public RectTransform botArea;

    public Text coinTxt, coinTextChanges;
    public Button shopBtn;
    public Button buyBtn;
    public Text priceFilterTxt;
    /// <summary>
    /// Highlight object of the selected UIFilterItem; UIFilterItem replaces it, while
    /// UIFilterItemRemove and onRemoveAll hide it and clear it.
    /// </summary>
    public GameObject currentFilter;
    public GameObject lockScreen_obj;
    /// <summary>
    /// Set once UIFilterItem has run its automatic set pick; reset in Start.
    /// </summary>
    public bool isChoseSet = false;

    private UIFilterItem selectedItem;
    private int currentId;

    public List<ConfigFilterRecord> allConfigs;

    /// <summary>
    /// Static and written in Update: true unless two or more touches are active.
    /// </summary>
    public static bool isTouchOne;

    public FilterCategory Category
    {
        get
        {
            return category;
        }
        set
        {
            category = value;

            LoadItems();
        }
    }

    public UIFilterItem SelectedItem
    {
        get
        {
            return selectedItem;
        }
        set
        {
            // The previous item becomes clickable again and the new one is disabled, so the
            // selected item cannot be clicked again.
            if (selectedItem != null)
            {
                selectedItem.Interactable = true;
            }

            selectedItem = value;

            if (selectedItem != null)
            {
                selectedItem.Interactable = false;
            }
        }
    }

    public int CurrentId
    {
        set
        {
            currentId = value;
        }
        get
        {
            return currentId;
        }

    }

    public int GetAllConfigCount()
    {
        if (allConfigs == null)
        {
            return 0;
        }
        return allConfigs.Count;
    }

    /// <summary>
    /// Out-of-range indices return null. Unlike GetAllConfigCount, it reads allConfigs.Count
    /// directly, so LoadItems must have run first.
    /// </summary>
    public ConfigFilterRecord GetConfigByIndex(int index)
    {
        if (index > -1 && index < allConfigs.Count)
        {
            return allConfigs[index];
        }
        return null;
    }

    /// <summary>
    /// Set after quest 6 is completed, so OnPlayClick completes it only once for this instance.
    /// </summary>
    bool isQuest = false;

    // Use this for initialization
    void Start()
    {
        isChoseSet = false;
        if (SingletonMono<AnalyticTrackingManager>.Instance.isFirstLaunch)
        {
            SingletonMono<AnalyticTrackingManager>.Instance.LogTracking(EnumTrackingStage.flow_new_filter);
        }
        else if (!SingletonMono<AnalyticTrackingManager>.Instance.IsFilterSceneStartedOnce)
        {
            SingletonMono<AnalyticTrackingManager>.Instance.LogTracking(EnumTrackingStage.flow2_filter);
        }

        DataManager.SetBool("isFirstSong", false);
        iScroll.prefab.SetActive(false);
        visageController.cameraEnable();

        // Restores the first saved filter slot, the same key Save writes for slot 0.
        currentId = DataManager.GetInt(SaveTag.FilterId, 0);
        CheckDayEvent();

        coinTxt.text = SingletonMono<CoinManager>.Instance.GetCoin().ToString();
        shopBtn.onClick.AddListener(onShop);

        if (DataManager.GetBool(SaveTag.isBuyRemoveAds, false))
        {
            SingletonMono<RemoveAdsButton>.Instance.Disable();
        }
        // Runs before LoadItems, so items set up by the rows already see fully owned sets as
        // unlocked.
        CheckSetFilterUnlock();
        LoadItems();
        // Logs the 30-second stage after 30 seconds and the 60-second stage 30 seconds later.
        StartCoroutine(AnalyticTrackingTimes());

        FireBaseRemoteConfig.instant.CallTestCase4(iScroll.transform.GetChild(0).position + Vector3.up);
        FireBaseRemoteConfig.instant.CallTestCase5();
    }

    /// <summary>
    /// Marks a downloaded set unlocked once every id in its comma-separated package is owned. The
    /// inner loop stops at the first locked id, so count equals the package length only when all
    /// are owned; for "12,105,230" with 105 locked, count is 1 of 3 and the set stays locked.
    /// </summary>
    public void CheckSetFilterUnlock()
    {
        foreach (var c in SingletonMono<FilterDowloadData>.Instance.listSetFilter)
        {
            string[] idlist = c.package.Split(',');
            int count = 0;
            foreach (string id in idlist)
            {
                if (SingletonMono<CoinManager>.Instance.CheckUnlockModel(int.Parse(id)))
                {
                    count++;
                }
                else
                {
                    break;
                }
            }
            if (count == idlist.Length)
            {
                SingletonMono<CoinManager>.Instance.AddUnlockId(c.id);
            }
        }
    }

    private void onShop()
    {
        // Ignored while the remote-config lock panel is active, as in OnPlayClick.
        if (FireBaseRemoteConfig.instant.locktapPanel_obj.activeSelf)
        {
            return;
        }

        Sounds.PlaySound(SoundAudio.ShopOpen);
        SingletonMono<ShopNotePanel>.Instance.Active(false);

        FB.LogAppEvent(
           AppEventName.ViewedContent,
           null,
           new Dictionary<string, object>() { { "Content Name", "Filter: Coin" }, { AppEventParameterName.ContentID, "filter_coin" }, { AppEventParameterName.ContentType, "Filter" } });

        Answers.LogContentView("Filter: Coin", "Filter", "filter_coin");
    }

    private IEnumerator AnalyticTrackingTimes()
    {
        yield return new WaitForSeconds(30f);
        SingletonMono<AnalyticTrackingManager>.Instance.LogTracking(EnumTrackingStage.filter_stuck_30s);

        yield return new WaitForSeconds(30f);
        SingletonMono<AnalyticTrackingManager>.Instance.LogTracking(EnumTrackingStage.filter_stuck_60s);
    }

    private void Update()
    {
        // Any frame with more than one touch blocks item clicks until the touches drop back to one
        // or none.
        if (Input.touchCount > 1)
        {
            isTouchOne = false;            
        }
        else
        {
            isTouchOne = true;
        }
    }

    private void OnDestroy()
    {
        base.OnDestroy();
    }

    private void LoadItems()
    {
        // Clearing the selection first makes the previous item clickable again.
        SelectedItem = null;

        List<ConfigFilterRecord> faceItems = SGConfigManager.configFilter.GetEnableItems();
        List<ConfigFilterRecord> eventItems = SGConfigManager.configFilterEvent.GetEnableItems();
        List<ConfigFilterRecord> uniItems = SGConfigManager.configFilterUniversal.GetEnableItems();
        List<ConfigFilterRecord> premiumItems = SGConfigManager.configFilterPremium.GetEnableItems();
        // List order: downloaded sets first, then event, base and premium items; the rows read it
        // by index.
        allConfigs = new List<ConfigFilterRecord>();
        allConfigs.AddRange(SingletonMono<FilterDowloadData>.Instance.listSetFilter);

        // Moves the set for the current song (id setFilter + 400, e.g. 403 for setFilter 3) to the
        // front by swapping it with index 0. Both loops break right after the swap, so the foreach
        // enumerator never advances over the changed list. With setFilter 0 it looks for id 400.
        foreach (var t in allConfigs)
        {
            if (t.id == GameManager.CurrentSong.setFilter + 400)
            {
                for (int j = 0; j < allConfigs.Count; j++)
                {
                    if (t.id == allConfigs[j].id)
                    {
                        Swap(allConfigs, 0, j);
                        break;
                    }
                }
                break;
            }
        }
        allConfigs.AddRange(eventItems);
        allConfigs.AddRange(faceItems);
        allConfigs.AddRange(premiumItems);

        // Setup receives the config count; InternalReload runs only when there is at least one
        // entry.
        int j1 = allConfigs.Count;
        if (j1 > 0)
        {
            iScroll.Setup(j1);
            iScroll.InternalReload();
        }
        else
        {
            iScroll.Setup(0);
        }
    }

    /// <summary>
    /// Resets the whole selection: the buy button is hidden with no listener, the highlight is
    /// cleared, every filter is removed from VisageFilterController and every remove button is
    /// destroyed.
    /// </summary>
    public void onRemoveAll()
    {
        buyBtn.onClick.RemoveAllListeners();
        buyBtn.gameObject.SetActive(false);
        if (currentFilter != null)
        {
            currentFilter.gameObject.SetActive(false);
            currentFilter = null;
        }
        SingletonMono<VisageFilterController>.Instance.RemoveAllFilter();
        SingletonMono<UIFilterModelRemove>.Instance.onResetAll();
    }
    
    public void OnPlayClick()//plat music with custom filter
    {
        if (FireBaseRemoteConfig.instant.locktapPanel_obj.activeSelf)
        {
            return;
        }

        string storeChoseFilter = string.Empty;
        // Walks the four chosen slots of visageController.lastChosenItem; 0 marks an empty slot.
        for (int i = 0; i < 4; i++)
        {
            if (visageController.lastChosenItem[i] != 0)
            {           
                // An owned filter found in the list is reported as added to cart; a chosen filter
                // that is not owned falls to the else branch, where its name and category are
                // appended to storeChoseFilter if it is in the list.
                var item = allConfigs.Find(x => x.id == visageController.lastChosenItem[i] && SingletonMono<CoinManager>.Instance.CheckUnlockModel(x.id));
                if (item != null)
                {
                    int category = (int)item.category;
                    int thisFilter = 0;
                    if (category == 2)
                    {
                        thisFilter = 1;
                    }
                    else if(category == 3)
                    {
                        thisFilter = 2;
                    }
                    else if (category == 4)
                    {
                        thisFilter = 3;
                    }

                    FB.LogAppEvent(
                    AppEventName.AddedToCart,
                    null,
                    new Dictionary<string, object>() { { AppEventParameterName.Currency, "Coin" }, { "Content Name", item.name }, { AppEventParameterName.ContentID, item.id.ToString() }, { AppEventParameterName.ContentType, item.category.ToString() } });
                    decimal price = item.coin;

                    string filterName = "AddToCart";
                    Dictionary<string, object> parameters = new Dictionary<string, object>();
                    parameters.Add("fb_currency", "Coin");
                    parameters.Add("Content Name", item.name);
                    parameters.Add("fb_content_id", item.id.ToString());
                    parameters.Add("fb_content_type", item.category.ToString());
                    Fabric.Answers.Answers.LogCustom(filterName, parameters);
                }
                else
                {
                    // Skipped if the chosen id is not in the current list.
                    var nameFilter = allConfigs.Find(x => x.id == visageController.lastChosenItem[i]);
                    if (nameFilter != null)
                    {
                        storeChoseFilter += nameFilter.name + "(" + nameFilter.category + ")";
                    }
                }

                // Quest 6 completes on the first owned, positive chosen id while the saved quest
                // is not yet complete; isQuest stops it from repeating.
                if (visageController.lastChosenItem[i] > 0 && !isQuest)
                {
                    if (SingletonMono<CoinManager>.Instance.CheckUnlockModel(visageController.lastChosenItem[i]))
                    {
                        if (ConfigQuestManager.questCurrent != null)
                        {
                            if (DataManager.GetBool(SaveTag.QuestComplete, false) == false)
                            {
                                if (ConfigQuestManager.questCurrent.id == 6)
                                {
                                    isQuest = true;
                                    SingletonMono<ConfigQuestManager>.Instance.CompleteQuest(6);
                                    Debug.Log("Complete quest 6");
                                }
                            }
                        }
                    }
                }
            }
        }

        Debug.Log("long test play 4");
        Sounds.PlaySound(SoundAudio.ChangeScene);

        // The scene is loaded from the callback passed to the transition.
        SingletonMono<Shurikens>.Instance.Active(ShurikenType.All, () => UnityEngine.SceneManagement.SceneManager.LoadScene("VisagePlay"));
        // Empty means no unowned chosen filter was found, so the event value becomes e.g.
        // "SongA-None".
        if (string.IsNullOrEmpty(storeChoseFilter))
        {
            storeChoseFilter = "None";
        }
        string customEvent = "Play Song With Filter 2_2";
        Dictionary<string, object> eventDic = new Dictionary<string, object>();
        eventDic.Add("Song-Filter", GameManager.CurrentSong.Name + "-" + storeChoseFilter);
        FB.LogAppEvent(customEvent, null, eventDic);

        Answers.LogCustom("Play Song With Filter 2.2", eventDic);
    }

    /// <summary>
    /// Maps slots 0 to 3 onto FilterId, FilterId2, FilterId3 and FilterBackground, the keys
    /// UIFilterModelRemove reads at Start; any other index writes nothing.
    /// </summary>
    private void Save(int id, int idx)
    {
        switch (idx)
        {
            case 0:
                DataManager.SetInt(SaveTag.FilterId, id);
                break;
            case 1:
                DataManager.SetInt(SaveTag.FilterId2, id);
                break;
            case 2:
                DataManager.SetInt(SaveTag.FilterId3, id);
                break;
            case 3:
                DataManager.SetInt(SaveTag.FilterBackground, id);
                break;
        }
    }

    public void OnHideFilterClick()//button hide filter
    {
        // The Animator's isHide parameter hides the panel here and shows it again in
        // OnShowFilterClick.
        this.gameObject.GetComponent<Animator>().SetBool("isHide", true);
    }

    public void OnShowFilterClick()
    {
        this.gameObject.GetComponent<Animator>().SetBool("isHide", false);
    }

    public void CheckDayEvent()
    {
        string dateEvent = DataManager.GetString(SaveTag.LastTimeEventHalloween2017, string.Empty);// kiem tra neu event da qua 30 ngay thi reset lai
        if (dateEvent != string.Empty)
        {
            // DateTime.Parse throws if the stored value is not a date.
            DateTime time = DateTime.Parse(dateEvent);
            int dayCount = 0;
            // Elapsed days are truncated toward zero, e.g. 12 days gives 18 remaining; at 30 or
            // more days the stored date is cleared and the event purchase flag is reset to false.
            if (30 - (int)(DateTime.Now - time).TotalDays > 0)
            {
                dayCount = 30 - (int)(DateTime.Now - time).TotalDays;
                Debug.Log((int)(DateTime.Now - time).TotalDays + " days !!!");
            }
            else
            {
                DataManager.SetString(SaveTag.LastTimeEventHalloween2017, string.Empty);
                DataManager.SetBool(SaveTag.BUY_EVENT_HALLOWEEN_2017, false);
            }
        }
    }

    /// <summary>
    /// swap in list item with index
    /// </summary>
    private void Swap<T>(IList<T> list, int indexA, int indexB)
    {
        // Works on any IList; equal indices leave the list unchanged.
        T tmp = list[indexA];
        list[indexA] = list[indexB];
        list[indexB] = tmp;
    }
}
