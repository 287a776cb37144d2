/*
 * Fills the filter scroll view with the enabled config records and sends selections to the face
 * filter. Awake subscribes to FilterScrollView.OnSelectFilter, wires the clear button and calls
 * Setup. OnDestroy drops the subscription. Setup builds a new context selecting the current
 * filter's position, then pushes the data and selection to the view.
 */
using System;
using System.Collections.Generic;
using FancyScrollView;
using UnityEngine;
using UnityEngine.UI;

public class FilterManager : MonoBehaviour
{
    [SerializeField] FilterScrollView scrollView;

    [SerializeField] private Button clearFilterBtn;

    ScrollViewContext context;
    List<ConfigFilterRecord> cellData = new List<ConfigFilterRecord>();

    private void SelectCell(int index)
    {
        if (index < 0 || index >= cellData.Count)
        {
            return;
        }

        scrollView.UpdateSelection(index);
    }

    private void Awake()
    {
        FilterScrollView.OnSelectFilter += OnSelectFilter;

        clearFilterBtn.onClick.RemoveAllListeners();
        clearFilterBtn.onClick.AddListener(onClearFitlerClick);
        Setup();
    }

    private void onClearFitlerClick()
    {
        // UpdateSelection only changes the highlighted index and does not raise OnSelectFilter, so
        // no filter is applied here.
        scrollView.UpdateSelection(0);
        Utilities.AnimationButtonClick(clearFilterBtn.transform, true);
    }

    public void Setup()
    {
        cellData.Clear();
        cellData.AddRange(FilterConfigManager.Instance.configFilter.GetEnableItems());
        
        context = new ScrollViewContext();
        int currentFilter = SingletonComponent<FaceCore>.Instance.CurrentFilter;
        // FindIndex gives -1 when the current filter is not an enabled item, and SelectCell then
        // does nothing.
        context.SelectedIndex = cellData.FindIndex(r => r.id == currentFilter);
        scrollView.UpdateData(cellData,context);
        SelectCell(context.SelectedIndex);
    }
    
    private void OnSelectFilter(int index)
    {
        Debug.Log("filter select id: " + cellData[index].id);
        SingletonComponent<FaceCore>.Instance.UseFilter(cellData[index].id);
    }

    private void OnDestroy()
    {
        FilterScrollView.OnSelectFilter -= OnSelectFilter;
    }
}
