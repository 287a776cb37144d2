/*
 * A popup that lists FriendManager's history contacts in an EnhancedScroller and serves as its
 * delegate. Rows are cloned from the inactive template _baseHistoryCollectionRow and all use its
 * height. The row count is read from the live list on each reload.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Zalvevik.Common.Popup;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
public class HistoryTopUIViewController : BasePopup, IEnhancedScrollerDelegate
{
    private const int DATA_LIMIT = 30;
    public EnhancedScroller scroller;

    public HistoryCollectionRow _baseHistoryCollectionRow;

    private System.Collections.Generic.List<ContactData> _historys { get { return FriendManager.Instance.listDataHistory; } }

    public override string PopupName
    {
        get
        {
            return "HistoryFriendRequest";
        }

    }

    void Awake()
    {
        scroller.Delegate = this;
        _baseHistoryCollectionRow.gameObject.SetActive(false);
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
    }
    protected override void OnActive()
    {
        base.OnActive();
        StartCoroutine(IE_LoadDataScroll());
    }

    #region IE COROUTINE

    /// <summary>
    /// Clears the active cells, waits one frame and then reloads, so each activation queries the
    /// list afresh.
    /// </summary>
    IEnumerator IE_LoadDataScroll()
    {
        scroller.ClearActive();
        yield return null;
        scroller.ReloadData();
    }

    #endregion

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        EnhancedScrollerCellView cellView = null;
        HistoryCollectionRow cell = (HistoryCollectionRow)scroller.GetCellView(_baseHistoryCollectionRow);
        // Cells come from the template that Awake deactivated, so each one is switched on before
        // SetData.
        cell.gameObject.SetActive(true);
        cell.SetData(_historys[dataIndex], dataIndex);
        cellView = cell;
        return cellView;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return _baseHistoryCollectionRow.Height;
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return _historys.Count;
    }

    private int FindIndex(ContactData contact)
    {
        // This is a linear search by id, and a miss returns 0, the same as a match on the first
        // row.
        for (int i = 0; i < _historys.Count; i++)
        {
            if (_historys[i].id == contact.id)
            {
                return i;
            }
        }
        return 0;
    }
}
