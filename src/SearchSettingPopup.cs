/*
 * Shows a popup for choosing which gender to search for, along with the player's gem count, shop
 * buttons and a rewarded-video button. OnShow reads the stored search gender into genderSelect,
 * switches on the matching toggle and prints the gem count. OnAddEvent attaches each listener and
 * OnRemoveEvent detaches the same ones. Turning female or male on shows a cost message and runs
 * checkGem. checkGem either forces the both toggle back on when gems are short, or saves.
 * onSaveData stores genderSelect as it stands; within this class, that field is assigned only in
 * initData and ChoseGenderToggle.
 */
using Zalvevik.Common.Popup;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SearchSettingPopup : BasePopup
{
    public Toggle bothTg;
    public Toggle femaleTg;
    public Toggle maleTg;
    /// <summary>
    /// Holds the selection that onSaveData writes to Model as an int.
    /// </summary>
    public SearchGender genderSelect;
    public Button buyGemBtn;
    public Button buyGem2Btn;
    public Button viewAdsBtn;
    public Text gemTxt;

    public override string PopupName
    {
        get
        {
            return "SearchSetting";
        }
    }

    protected override void OnShow(object data)
    {
        base.OnShow(data);
        // The button is enabled only while AdsController reports a reward ad is available;
        // OnReceiveRewardAdsHandler and the ad callback refresh it later.
        viewAdsBtn.interactable = AdsController.instance.HasRewardAds;
        initData();
    }

    void initData()
    {
        // The stored int is cast back to the enum; a value matching none of the three cases leaves
        // every toggle as it was.
        genderSelect = (SearchGender)Model.Instance.SearchGender;
        switch (genderSelect)
        {
            case SearchGender.both:
                bothTg.isOn = true;
                break;
            case SearchGender.female:
                femaleTg.isOn = true;
                break;
            case SearchGender.male:
                maleTg.isOn = true;
                break;
        }

        // UpdatePlayerHandler later calls the same method, so the gem text follows balance changes
        // while the popup is registered.
        updatePlayerInfo(PlayerManager.Instance.Player);
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();

        maleTg.onValueChanged.AddListener(maleTgChangeHandler);
        femaleTg.onValueChanged.AddListener(femaleTgChangeHandler);
        bothTg.onValueChanged.AddListener(bothTgChangeHandler);
        PlayerManager.Instance.UpdatePlayerHandler.AddListener(updatePlayerInfo);
        buyGemBtn.onClick.AddListener(onBuyGemClick);
        buyGem2Btn.onClick.AddListener(onBuyGemClick);
        viewAdsBtn.onClick.AddListener(onViewAdsClick);
        // This is a plain C# event, so it must be removed with -= on the same method in
        // OnRemoveEvent, or AdsController keeps calling into this popup.
        AdsController.instance.ReceiveRewardAdsHandler += OnReceiveRewardAdsHandler;
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        maleTg.onValueChanged.RemoveListener(maleTgChangeHandler);
        femaleTg.onValueChanged.RemoveListener(femaleTgChangeHandler);
        bothTg.onValueChanged.RemoveListener(bothTgChangeHandler);
        PlayerManager.Instance.UpdatePlayerHandler.RemoveListener(updatePlayerInfo);
        buyGemBtn.onClick.RemoveListener(onBuyGemClick);
        buyGem2Btn.onClick.RemoveListener(onBuyGemClick);
        viewAdsBtn.onClick.RemoveListener(onViewAdsClick);
        AdsController.instance.ReceiveRewardAdsHandler -= OnReceiveRewardAdsHandler;
    }

    void OnReceiveRewardAdsHandler()
    {
        viewAdsBtn.interactable = AdsController.instance.HasRewardAds;
    }

    void updatePlayerInfo(PlayerInfo player)
    {
        gemTxt.text = player.gem.ToString();
    }

    void bothTgChangeHandler(bool on)
    {
        // onValueChanged also fires when the toggle turns off; this handler only reacts to the on
        // transition.
        if (on)
        {
            Utilities.AnimationButtonClick(bothTg.transform, true);
            onSaveData();
        }
    }

    void femaleTgChangeHandler(bool on)
    {
        if (on)
        {
            Extension.Message("Message", "This pack will use 9 golds for every match found", null, 0f);
            Utilities.AnimationButtonClick(femaleTg.transform, true);
            checkGem();
        }
    }

    void maleTgChangeHandler(bool on)
    {

        if (on)
        {
            Extension.Message("Message", "This pack will use 9 golds for every match found", null, 0f);
            Utilities.AnimationButtonClick(maleTg.transform, true);
            checkGem();
        }
    }

    void onBuyGemClick()
    {
        PopupManager.Instance.ShowPopup("Shop", null, 0f);
    }

    void onViewAdsClick()
    {
        Debug.Log("view ads");
        // The callback can arrive after the popup is destroyed; Unity's overloaded equality makes
        // this != null false then, so the button is not touched.
        AdsController.instance.ShowVideoAds((bool complete) =>
        {
            if (this != null)
            {
                if (complete)
                {
                    viewAdsBtn.interactable = AdsController.instance.HasRewardAds;
                }
            }
        });
    }

    void checkGem()
    {
        // If gems are below Config.GEM_SEARCH, setting bothTg.isOn fires bothTgChangeHandler when
        // the value changes, which saves. The alert's callback then opens the Shop popup.
        if (PlayerManager.Instance.Player.gem < Config.GEM_SEARCH)
        {
            bothTg.isOn = true;
            Extension.Message("Message", "Not enough gold", () =>
            {
                PopupManager.Instance.ShowPopup("Shop", null, 0f);
            }, 0f);
        }
        else
        {
            onSaveData();
        }
    }

    /// <summary>
    /// Builds genderSelect from the toggle states. Both wins; otherwise female if it is on, and
    /// male in every other case, including when no toggle is on.
    /// </summary>
    public void ChoseGenderToggle()
    {
        if (bothTg.isOn)
        {
            genderSelect = SearchGender.both;
        }
        else
        {
            genderSelect = femaleTg.isOn ? SearchGender.female : SearchGender.male;
        }
    }

    void onSaveData()
    {
        // Stored as an int; initData casts it back to SearchGender on the next show.
        Model.Instance.SetSearchGender((int)genderSelect);
    }

    public delegate void SetIconGenderEvent(int genderIndex);
}
