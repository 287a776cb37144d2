/*
 * One recycled row of the gift scroller, filled by SetData with a gift's icon, price and name, and
 * highlighted while it is the selected gift. Clicking Get raises the static OnClickGetBtn.
 * GiftView answers by raising OnActionCallClickGiftItem, which turns every row white, and then
 * this row recolours itself.
 */
using System;
using EnhancedUI.EnhancedScroller;

using UnityEngine;
using UnityEngine.UI;

public class GiftItem : EnhancedScrollerCellView
{
    [SerializeField] private Image icon;
    [SerializeField] private Image background;
    [SerializeField] private Text price;
    [SerializeField] private Text name;
    [SerializeField] private Button getBtn;

    private GiftManager.Gift _data;

    public void SetData(GiftManager.Gift data)
    {
        icon.sprite = SingletonMono<LoadIcons>.Instance.GetIcon(data.id.ToString());
        icon.SetNativeSize();
        price.text = data.price.ToString();
        name.text = data.name.ToString();
        getBtn.onClick.RemoveAllListeners();
        getBtn.onClick.AddListener(BtnGet_Click);
        background.color = Color.white;
        _data = data;

        // The reference comparison restores the highlight when a recycled cell is given the
        // selected gift again. The event is raised first so the other rows clear before this one
        // turns orange.
        if (GiftView.currentSelectedGift != null && (object)GiftView.currentSelectedGift == (object)data)
        {
            OnClickGetBtn?.Invoke(_data);
            background.color = new Color32(249, 174, 100, 255);
        }
    }

    private void Start()
    {
        GiftView.OnActionCallClickGiftItem += HandleClickGiftItem;
    }

    private void OnDestroy()
    {
        GiftView.OnActionCallClickGiftItem -= HandleClickGiftItem;
    }

    private void HandleClickGiftItem()
    {
        background.color = Color.white;
    }

    private void BtnGet_Click()
    {
        OnClickGetBtn?.Invoke(_data);
        background.color = new Color32(249, 174, 100, 255);
    }

    public static Action<GiftManager.Gift> OnClickGetBtn = delegate (GiftManager.Gift a) { };
}
