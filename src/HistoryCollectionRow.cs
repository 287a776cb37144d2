/*
 * Row view for one contact in a history list. It shows the name, flag and avatar, plus like,
 * report and add-friend buttons. Rows are recycled, so SetData rebinds every button and resets
 * per-contact state. Clicks call Controller with the stored contact.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;


public class HistoryCollectionRow : EnhancedScrollerCellView
{
    public delegate void HistoryCellClick(ContactData data);

    public static event HistoryCellClick historyCellClicked;
    public AvatarBox avatarImg;
    public Image flagImg;
    public Image statusOnline;
    public Text nameTxt;
    public Button cellBtn;
    public Button btnReport;
    public Button btnLike;
    public Button btnAddFriend;
    public Sprite spriteLike;
    private ContactData _contact;
    private int _index;
    private string avatarUrl;
    private Sprite _defaultLikeSprite;
    private bool _defaultLikeSaved;

    public float Height = 200f;

    public void SetData(ContactData contact, int index)
    {
        _contact = contact;
        _index = index;
        _contact = contact;
        nameTxt.text = _contact.name;
        flagImg.sprite = SingletonMono<LoadIcons>.Instance.GetFlag(_contact.countryCode);
        avatarImg.UpdateData(_contact.id, _contact.avatarURL);
        cellBtn.onClick.RemoveAllListeners();
        cellBtn.onClick.AddListener(onHistoryCellClick);
        btnLike.onClick.RemoveAllListeners();
        btnLike.onClick.AddListener(BtnLike_Click);
        btnReport.onClick.RemoveAllListeners();
        btnReport.onClick.AddListener(BtnReport_Click);
        btnAddFriend.onClick.RemoveAllListeners();
        btnAddFriend.onClick.AddListener(BtnAdd_Click);
        // Add-friend is disabled when FriendManager already lists this contact as a friend.
        btnAddFriend.interactable = !FriendManager.Instance.IsFriend(_contact.id);
        // Like and report state belong to the previous contact of a recycled row.
        if (!_defaultLikeSaved)
        {
            // The first call saves the prefab's like sprite before any click replaces it, so later
            // calls can restore it.
            _defaultLikeSprite = btnLike.image.sprite;
            _defaultLikeSaved = true;
        }
        btnLike.image.sprite = _defaultLikeSprite;
        btnReport.interactable = true;
    }

    void BtnReport_Click()
    {
        Controller.Instance.ReportUser(_contact, null);
        // Report stays disabled after one click until SetData runs again.
        btnReport.interactable = false;
    }

    void BtnLike_Click()
    {
        btnLike.image.sprite = spriteLike;
        // The liked sprite is shown at once, whatever the callback reports.
        Controller.Instance.LikeUser(_contact.id, (bool valueLike) => { });
    }

    void BtnAdd_Click()
    {
        // The button stays enabled only when the request reports false.
        Controller.Instance.SendAddFriend(_contact.id, (bool valueAdd) => { btnAddFriend.interactable = !valueAdd; });
    }

    void onHistoryCellClick()
    {
    }
}
