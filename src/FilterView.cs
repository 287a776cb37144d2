/*
 * Lists filter records in a recycling scroller with two tabs, Model and Effect. Each tab rebuilds
 * _data from its own source and reloads the scroller. OnActive opens the Model tab, and first
 * fills Model.Instance's filter list from the config's enabled items when that list is empty. The
 * scroller reads rows back through GetNumberOfCells and GetCellView, so _data must be set before
 * any reload. Use clicks on any FilterItem are passed on to the static checkUseAction event.
 */
using System;
using System.Collections.Generic;

using EnhancedUI.EnhancedScroller;

using UnityEngine;
using UnityEngine.UI;

public class FilterView : BaseView, IEnhancedScrollerDelegate
{

    List<ConfigFilterRecord> _data;
    TypeFillter typeFillter;
    public EnhancedScroller myScroller;
    public FilterItem animalCellViewPrefab;
    public Button effectBtn;
    public Button modelBtn;
    public Image imgModel;
    public Image imgEffect;


    public readonly Color32 ColorHide = new Color32(235, 235, 235, 255);
    public readonly Color32 ColorShow = new Color32(249, 173, 63, 255);
    void Awake()
    {
        // Set in Awake so the scroller already has its delegate when OnActive calls ReloadData.
        this.myScroller.Delegate = this;
    }

    protected override void OnInit()
    {
        base.OnInit();
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        effectBtn.onClick.AddListener(onEffectClick);
        modelBtn.onClick.AddListener(onModelClick);
        // useBtnClicked is static, so this handler stays on it until OnRemoveEvent takes it off.
        FilterItem.useBtnClicked += onUseFilter;
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        effectBtn.onClick.RemoveListener(onEffectClick);
        modelBtn.onClick.RemoveListener(onModelClick);
        FilterItem.useBtnClicked -= onUseFilter;
    }

    void onModelClick()
    {
        typeFillter = TypeFillter.Model;
        // Clear needs _data to have been assigned by OnActive first; a fresh list then replaces
        // it.
        _data.Clear();
        _data = new List<ConfigFilterRecord>();
        _data.AddRange(Model.Instance._dataFilter);
        // Reversed so the Model tab shows the last record first, as OnActive does; the Effect tab
        // keeps its source order.
        _data.Reverse();
        myScroller.ReloadData();
        imgModel.color = ColorShow;
        imgEffect.color = ColorHide;

    }

    void onEffectClick()
    {
        typeFillter = TypeFillter.Effect;

        _data.Clear();
        _data = new List<ConfigFilterRecord>();
        _data.AddRange(EffectFillterManager.Instance.listEffectFillter);

        myScroller.ReloadData();
        imgModel.color = ColorHide;
        imgEffect.color = ColorShow;
    }
    protected override void OnActive()
    {
        base.OnActive();

        _data = new List<ConfigFilterRecord>();
        if (Model.Instance._dataFilter.Count > 0)
        {
            _data.AddRange(Model.Instance._dataFilter);
        }
        else
        {
            // Fills the shared Model.Instance list on first use, so later activations and the
            // Model tab reuse it.
            Model.Instance.SetDataFilter(FilterConfigManager.Instance.configFilter.GetEnableItems());
            _data.AddRange(Model.Instance._dataFilter);
        }

        _data.Reverse();

        typeFillter = TypeFillter.Model;
        myScroller.ReloadData();
        imgModel.color = ColorShow;
        imgEffect.color = ColorHide;
    }

    public delegate void CheckUseAction();
    public static event CheckUseAction checkUseAction;
    void onClearClick()
    {
        SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.act_filter_clean);
        SingletonComponent<FaceCore>.Instance.ClearFilter();
        if (checkUseAction != null) checkUseAction();
    }


    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return _data.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every row gets the same fixed size of 100, whatever record it shows.
        return 100;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        FilterItem cellView = scroller.GetCellView(animalCellViewPrefab) as FilterItem;

        cellView.SetData(_data[dataIndex]);

        return cellView;
    }

    void onUseFilter(ConfigFilterRecord data)
    {
        if (checkUseAction != null) checkUseAction();
    }


}
