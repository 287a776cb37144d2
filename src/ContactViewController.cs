/*
 * Lists the player's friends in an EnhancedScroller, with search by name. ReLoadScroll records
 * which id list is shown and builds one datasource entry per id. The scroller then calls the
 * delegate methods for count, sizes and cells, and each cell is bound to the id at the same index.
 * Typing asks ContactStorage for matching ids and reloads with them, while clearing the box or
 * accepting a friend reloads the full list. A row click fetches that contact and opens a chat
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using System;
using Zalvevik.Common.Popup;

public class ContactViewController : BaseView, IEnhancedScrollerDelegate
{
    public GameObject loadingPanel;
    public EnhancedScroller scroller;
    public ContactCollectionRow ContactCollectionRowPrefab;
    private ContactModel contactModel;
    public Button deleteInputFieldSearchBtn;
    enum RowType
    {
        Normal = 0,
        Empty,
    }

    /// <summary>
    /// Parallel to listShown by index: entry i sizes the row bound to listShown[i].
    /// </summary>
    private List<BaseDataCollectionRow> datasource = new List<BaseDataCollectionRow>();
    public InputField InputSearch;
    private List<string> listSearch = new List<string>();
    // The ids the rows show: the list ReLoadScroll last sized the scroller from.
    private List<string> listShown = new List<string>();

    TouchScreenKeyboard virtualKeyboard;

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        FriendManager.Instance.receiverFriendAccept.AddListener(OnReceiverFriendAcceptHandler);
        deleteInputFieldSearchBtn.onClick.AddListener(onDeleteInputFieldClick);

        // Subscribed here and removed in OnRemoveEvent, so row clicks reach this view only between
        // those calls.
        ContactCollectionRow.rowContactClicked += RowContactClick;
    }
    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        FriendManager.Instance.receiverFriendAccept.RemoveListener(OnReceiverFriendAcceptHandler);
        deleteInputFieldSearchBtn.onClick.RemoveListener(onDeleteInputFieldClick);

        ContactCollectionRow.rowContactClicked -= RowContactClick;
    }

    private void OnReceiverFriendAcceptHandler(ContactData data)
    {
        ReLoadScroll();
    }
    void Awake()
    {
        // The scroller asks this object for counts, sizes and cells.
        scroller.Delegate = this;
    }
    protected override void OnActive()
    {
        base.OnActive();
        // Setting text from code while the field is unfocused does not start a search, since
        // OnChangeValueSearch checks focus.
        InputSearch.text = String.Empty;
        scroller.ClearActive();
        ReLoadScroll();
    }
    void ReLoadScroll(List<string> listContact = null)
    {
        if (listContact == null)
        {
            listContact = FriendManager.Instance.friends;
        }
        // Stores the list reference itself; GetCellView reads ids from it by index.
        listShown = listContact;
        datasource.Clear();
        // One row object is added once per id, so every entry is the same instance with the
        // prefab's height; five friends give five references to it.
        BaseDataCollectionRow data = new BaseDataCollectionRow();
        data.Height = ContactCollectionRowPrefab.gameObject.GetComponent<RectTransform>().rect.height;
        data.RowType = (int)RowType.Normal;
        for (int i = 0; i < listContact.Count; i++)
        {
            datasource.Add(data);
        }
        // Makes the scroller ask again for the count, sizes and cells from the new datasource.
        scroller.ReloadData();
    }


    /// <summary>
    /// Rows read the list ReLoadScroll was last called with, whatever the search box holds now.
    /// </summary>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        BaseDataCollectionRow data = datasource[dataIndex];
        RowType type = (RowType)data.RowType;
        EnhancedScrollerCellView cellView = null;
        switch (type)
        {
            case RowType.Normal:
                // The scroller returns a cell for this prefab, possibly one shown before for
                // another id, so SetData rebinds it to this index's id.
                ContactCollectionRow rowView = scroller.GetCellView(ContactCollectionRowPrefab) as ContactCollectionRow;
                rowView.SetData(listShown[dataIndex]);
                cellView = rowView;
                break;
            case RowType.Empty:

                break;
        }

        return cellView;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return datasource[dataIndex].Height;
    }
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return datasource.Count;
    }
    private void RowContactClick(string contactId)
    {
        // The lookup is asynchronous: the popup opens only if this view still exists and the
        // contact was found.
        ContactStorage.Instance.GetContact(contactId, (contact) =>
        {
            if (GameUtils.IsAlive(this))
            {
                if (contact != null)
                {
                    PopupManager.Instance.ShowPopup("ChatFriend", ChatFriendViewPopup.BuildData(contact), 0);
                }
            }
        });
    }
    /// <summary>
    /// Thay đổi giá trị tìm kiếm
    /// </summary>
    public void OnChangeValueSearch()
    {
        // Reacts only to edits made by the user in the field.
        if (InputSearch.isFocused)
        {
            listSearch.Clear();
            // The search runs over the full friends list each time, not over the previous result.
            ContactStorage.Instance.FindIdContactByName(FriendManager.Instance.friends, InputSearch.text, (result) =>
            {
                // The result may arrive after the view is gone; if so, it is dropped.
                if (GameUtils.IsAlive(this))
                {
                    listSearch = result;
                    ReLoadScroll(listSearch);
                }
            });
            // The clear button is visible only while the box holds text.
            deleteInputFieldSearchBtn.gameObject.SetActive(!String.IsNullOrEmpty(InputSearch.text));
        }
    }
    /// <summary>
    /// Hàm xử lý khi ấn nút xóa trong input search
    /// </summary>
    void onDeleteInputFieldClick()
    {
        InputSearch.text = String.Empty;
        // With no argument ReLoadScroll falls back to the full friends list.
        ReLoadScroll();
        deleteInputFieldSearchBtn.gameObject.SetActive(false);
    }
}
