/*
 * Shows one filter record in a scroller row and applies it when tapped. SetData stores the record,
 * binds the button, and sets the icon and lock state. Type 0 records use the face filter and every
 * other type uses the effect manager. A tap raises the static useBtnClicked event. While enabled,
 * the row listens to FilterView.checkUseAction and recolors its background by whether its record
 * is the one in use.
 */
using DG.Tweening;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public class FilterItem : EnhancedScrollerCellView
{
    
    public Image bgImg;
    public Image iconImg;
    public Image iconLock;
    public Button useBtn;
    private ConfigFilterRecord data;
    public Sprite bgNotUseImg;
    public Sprite bgUsedImg;
    public Text nameTxt;
    public RectTransform rectTransformIcon;
    public delegate void UseAction(ConfigFilterRecord data);
    public static event UseAction useBtnClicked;
    private const int idClear = 199;
    public Sprite spriteClear;
    public void SetData(ConfigFilterRecord data) {
        this.data = data;
        nameTxt.text = data.name;
        // Clearing listeners first stops a recycled row from running onTapClick more than once per
        // tap.
        useBtn.onClick.RemoveAllListeners();
        useBtn.onClick.AddListener(onTapClick);

        // onCheckUse reads data, so it runs only after the record is stored.
        onCheckUse();
        if (data.type == 0)
        {
            iconImg.sprite = SingletonMono<LoadIcons>.Instance.GetIcon(data.id.ToString());
        }
        else
        {
            iconImg.sprite = EffectFillterManager.Instance.GetIcon(data.name);
        }

        // The idClear entry always shows spriteClear, replacing whichever icon the type branch
        // chose.
        if (data.id == idClear) {
            iconImg.sprite = null;
            iconImg.sprite = spriteClear;
        }

        // A row is locked only when the model reports it locked, it is not idClear, and its type
        // is not 1; a type 2 record, for example, still goes through the unlock check.
        if (Model.Instance.GetUnlockFilter(data.id) || data.id == idClear || data.type == 1)
        {
            iconLock.gameObject.SetActive(false);
            useBtn.interactable = true;
        }
        else
        {
            iconLock.gameObject.SetActive(true);
            useBtn.interactable = false;
        }
    }
    /// <summary>
    /// Subscribing in OnEnable and unsubscribing in OnDisable keeps disabled rows off the shared
    /// event.
    /// </summary>
    void OnEnable() {
        FilterView.checkUseAction += onCheckUse;
    }
    void OnDisable() {
        FilterView.checkUseAction -= onCheckUse;
    }

    void onTapClick()
    {
        // Type 0 also sends an analytics event. In both branches, idClear clears the filter or
        // effect instead of applying one.
        if (data.type == 0)
        {
            SingletonMono<AnalyticManager>.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.USE_FILTER,
                new AnalyticManager.AnalyticData("filter_name", data.name));
            if (data.id == idClear)
            {
                SingletonComponent<FaceCore>.Instance.ClearFilter();
            }
            else
            {
                SingletonComponent<FaceCore>.Instance.UseFilter(data.id);
            }
        }
        else
        {
            if (data.id == idClear)
            {
                EffectFillterManager.Instance.RemoveEffect();
            }
            else
            {
                EffectFillterManager.Instance.UseEffect(data.id);
            }
        }
        SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.act_filter_apply);
        // All rows share this static event, so listeners get the record of whichever row was
        // tapped.
        if (useBtnClicked != null)
        {
            useBtnClicked(data);
        }
    }

    /// <summary>
    /// Resets to the not-used background, then switches to the used one only when the current
    /// filter or effect id equals this record's id. It depends on SetData having stored a record.
    /// </summary>
    public void onCheckUse() {
        bgImg.sprite = bgNotUseImg;
        if (data.type == 0)
        {
            if (SingletonComponent<FaceCore>.Instance.CurrentFilter == data.id)
            {
                bgImg.sprite = bgUsedImg;
            }
        }
        else
        {
            if (EffectFillterManager.Instance.idCurrentEffect == data.id)
            {
                bgImg.sprite = bgUsedImg;
            }
        }
    }
}
