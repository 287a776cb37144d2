/*
 * Scroller cell for a contact's profile header. SetData fetches the contact from ContactStorage
 * asynchronously, then fills in name and age, country, like count, online and gender icons,
 * avatar, and the about section. The static ShowProfile flag follows the most recent enable or
 * disable of any instance, and the chat popup reads it. The report button reports the contact and,
 * in popup mode, also removes the discover invite and hides the CallDiscover popup.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using Zalvevik.Common.Popup;

public class ProfileChatCell : EnhancedScrollerCellView
{
    [SerializeField] GameObject loading;
    [SerializeField] Text nameAndAge;
    [SerializeField] Text location;
    [SerializeField] Text like;
    [SerializeField] Image gender;
    [SerializeField] Image statusOnline;
    [SerializeField] Sprite[] spritesGender;
    [SerializeField] Sprite[] SpritesOnline;
    [SerializeField] AvatarBox avatar;
    [SerializeField] Button btnReport;

    public UIAbout about;

    private bool _isPopup;
    private string _contactId;

    Color32 colorPink = new Color32(244, 37, 101, 255);
    /// <summary>
    /// Set by OnEnable and cleared by OnDisable, so one cell disabling clears the flag even if
    /// another is still enabled.
    /// </summary>
    public static bool ShowProfile = false;

    public void SetData(string contactId)
    {
        // Skips empty ids and the id already bound, so rebinding the same contact neither
        // refetches nor re-adds the listener. RemoveAllListeners keeps a single Report handler.
        if (!string.IsNullOrEmpty(contactId) && (_contactId != contactId))
        {
            btnReport.onClick.RemoveAllListeners();
            btnReport.onClick.AddListener(Report);
            _contactId = contactId;
            loading.SetActive(true);
            ContactStorage.Instance.GetContact(_contactId, (contact) =>
            {
                // The callback can arrive after the cell is destroyed or rebound; the liveness
                // check and the id match discard such late replies.
                if (!GameUtils.IsAlive(this)) return;
                if (contact != null && contact.id == _contactId)
                {
                    loading.SetActive(false);
                    nameAndAge.text = contact.name + ", " + contact.age;
                    location.text = GetCountryName(contact.countryCode);
                    like.text = FormatLike(contact.like);
                    // Online uses SpritesOnline[0] and offline [1]. Gender 1 takes
                    // spritesGender[1] tinted white; any other value takes [0] tinted pink.
                    statusOnline.sprite = contact.isOnline ? SpritesOnline[0] : SpritesOnline[1];
                    gender.sprite = (contact.gender == 1) ? spritesGender[1] : spritesGender[0];
                    gender.color = (contact.gender == 1) ? new Color32(255, 255, 255, 255) : colorPink;
                    avatar.UpdateData(contact.id, contact.avatarURL);
                    about.Add(contact.about, InterestingConfig.GetInterestes(contact.interestings));
                }
            });
        }
    }

    void OnEnable()
    {
        ShowProfile = true;
    }

    void OnDisable()
    {
        ShowProfile = false;
    }

    public void SetIsPopup(bool isPopup)
    {
        this._isPopup = isPopup;
    }

    /// <summary>
    /// Fetches the contact again by id. The follow-up steps after a successful report run only when
    /// SetIsPopup(true) was called.
    /// </summary>
    void Report()
    {
        ContactStorage.Instance.GetContact(_contactId, (contact) =>
        {
            if (contact != null)
            {
                Controller.Instance.ReportUser(contact, reportComplete =>
                {
                    if (reportComplete)
                    {
						if (_isPopup)
						{
							DiscoverManager.Instance.RemoveDiscoverInvite(contact.id);
						PopupManager.Instance.HidePopup("CallDiscover");
						}
                    }
                });
            }
        });
    }

    private void BtnSendMessageDiscover()
    {
        DiscoverView.OnGetInfoDiscover(_contactId);
    }
    string GetCountryName(string code)
    {
        if (Constant.ListCountries.ContainsKey(code))
        {
            return Constant.ListCountries[code];
        }
        return string.Empty;
    }

    /// <summary>
    /// Integer division truncates: 1,234,567 gives "1m", 15,999 gives "15k", and 999 stays "999".
    /// </summary>
    string FormatLike(int num)
    {
        if (num >= 1000000)
        {
            return (num / 1000000) + "m";
        }
        else if (num >= 1000)
        {
            return (num / 1000) + "k";
        }
        return num.ToString();
    }
}
