/*
 * Fills a recycled list row with one invite id. It shows a loading state, fetches the contact
 * asynchronously, then shows the avatar, enables the detail button and starts the cooldown from
 * the remaining time. While the row is enabled, the new badge follows the discover manager's
 * update event.
 */
using System;
using Zalvevik.Common.Popup;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
namespace EnhancedScrollerDemos.RequestFrom
{
    public class CellView : EnhancedScrollerCellView
    {
        [SerializeField] private string _data;
        [SerializeField] private AvatarBox avatarBox;
        [SerializeField] private Button btnDetail;
        [SerializeField] private GameObject _loadingObject;
        [SerializeField] private GameObject _newObject;
        [SerializeField] private CoolDownTimer coolDownTimer;
        private ContactData contactData;

        public void SetData(string data)
        {
            if (!string.IsNullOrEmpty(data))
            {
                // A repeated id means the row is already filled, so reuse while scrolling skips
                // the fetch; null or empty ids are ignored.
                if (_data != data)
                {
                    _data = data;
                    btnDetail.interactable = false;
                    _loadingObject.gameObject.SetActive(true);
                    _newObject.SetActive(DiscoverManager.Instance.IsNewInvite(_data));
                    ContactStorage.Instance.GetContact(_data, contact =>
                    {
                        // Drops a late reply if the row was destroyed or reused in the meantime,
                        // for example when the fetch for id A returns after the row has switched
                        // to id B.
                        if (!GameUtils.IsAlive(this) || _data != data)
                        {
                            return;
                        }
                        // Stored even when null, so a missing contact leaves the button enabled
                        // but without effect.
                        contactData = contact;
                        if (GameUtils.IsAlive(this) && contact != null && contact.id == _data)
                        {
                            _loadingObject.gameObject.SetActive(false);
                            avatarBox.UpdateData(contact.id, contact.avatarURL);
                        }
                        // Listeners are cleared first because the same row object is rewired for
                        // every new id.
                        btnDetail.onClick.RemoveAllListeners();
                        btnDetail.onClick.AddListener(BtnDetail_Click);
                        btnDetail.interactable = true;
                        coolDownTimer.Setup(DiscoverManager.Instance.GetRemainTime(_data));
                    });
                }
            }
        }

        private void OnEnable()
        {
            DiscoverManager.Instance.UpdateNewInviteHandler += Instance_UpdateNewInviteHandler;
        }

        private void OnDisable()
        {
            // Unsubscribing here pairs with OnEnable, so a disabled row no longer reacts to badge
            // updates.
            DiscoverManager.Instance.UpdateNewInviteHandler -= Instance_UpdateNewInviteHandler;
        }

        private void Instance_UpdateNewInviteHandler()
        {
            _newObject.SetActive(DiscoverManager.Instance.IsNewInvite(_data));
        }

        private void BtnDetail_Click()
        {
            if (contactData != null)
            {
                PopupManager.Instance.ShowPopup("ChatFriend", ChatFriendViewPopup.BuildData(contactData));
            }
        }
    }
}
