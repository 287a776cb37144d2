/*
 * Lists pending friend requests in an EnhancedScroller and acts as its delegate. Showing the view,
 * and each request update from FriendManager, reloads the list from FriendManager.friendRequest.
 * Row accept and deny events go back to FriendManager. Hooks are added and removed in the
 * OnAddEvent and OnRemoveEvent overrides.
 */
using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public class FriendRequestViewController : BaseView, IEnhancedScrollerDelegate
{
    public EnhancedScroller scroller;

    public FriendRequestCollectionRow FriendRequestCollectionRowPrefab;

    private List<string> listDataFriendRequest;

    private void Awake()
    {
        scroller.Delegate = this;
    }

    protected override void OnActive()
    {
        base.OnActive();
        LoadDataScroll();
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        FriendRequestCollectionRow.acceptFriendClicked += onAcceptFriend;
        FriendRequestCollectionRow.denyFriendClicked += onDenyFriend;
        FriendManager.Instance.UpdateRequestFriendHandler.AddListener(OnUpdateRequestFriendHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        FriendRequestCollectionRow.acceptFriendClicked -= onAcceptFriend;
        FriendRequestCollectionRow.denyFriendClicked -= onDenyFriend;
        FriendManager.Instance.UpdateRequestFriendHandler.RemoveListener(OnUpdateRequestFriendHandler);
    }

    private void OnUpdateRequestFriendHandler()
    {
        LoadDataScroll();
    }

    private void LoadDataScroll()
    {
        // This keeps a reference to the manager's list, not a copy, so counts and indices follow
        // that list.
        listDataFriendRequest = FriendManager.Instance.friendRequest;
        // Active cell views are cleared before ReloadData rebuilds the rows through the delegate
        // methods.
        scroller.ClearActive();
        scroller.ReloadData();
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        var cellView = scroller.GetCellView(FriendRequestCollectionRowPrefab) as FriendRequestCollectionRow;
        cellView.SetData(listDataFriendRequest[dataIndex]);
        return cellView;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every row uses the prefab's Height, 266 unless set in the inspector.
        return FriendRequestCollectionRowPrefab.Height;
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // Before the first load the list is null, which gives zero rows.
        return listDataFriendRequest != null ? listDataFriendRequest.Count : 0;
    }

    void onAcceptFriend(string contactId)
    {
        FriendManager.Instance.AcceptFriend(contactId);
    }

    void onDenyFriend(string contactId)
    {
        FriendManager.Instance.DenyFriendRequest(contactId);
    }
}
