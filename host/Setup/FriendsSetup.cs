// Scene setup for the friends part (jobs 4 and 5): what the "Notification" scene file sets on the
// friend list and the friend request list, and what the prefabs of the chat, recent players and
// report popups hold (cell templates, array lengths, inspector-wired handlers).
using System;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public sealed class FriendsSetup : ISceneSetup
    {
        public void Register()
        {
            // FriendManager keeps the friends it made (and requested in a match) through this file
            // keeper, a persistent scene singleton.
            Scenes.Add(Scenes.Boot, "FileOperations");
            Scenes.Setup("ContactViewController", c => SetupContacts((ContactViewController)c));
            Scenes.Setup("FriendRequestViewController", c => SetupRequests((FriendRequestViewController)c));
            Scenes.SetupPopup("ChatFriendViewPopup", c => SetupChat((ChatFriendViewPopup)c));
            Scenes.SetupPopup("HistoryTopUIViewController", c => Ui.Stretch(((HistoryTopUIViewController)c).scroller.gameObject));
            Scenes.SetupPopup("ReportPopup", c => SetupReport((ReportPopup)c));
        }

        // The friend list: a scroller of contact rows and the search box that filters it by name.
        private static void SetupContacts(ContactViewController view)
        {
            view.scroller = Ui.Scroller(view.gameObject, "contactScroller");
            GameObject row = EngineHost.NewPrefab("ContactRow", typeof(RectTransform));
            ((RectTransform)row.transform).sizeDelta = new Vector2(0f, 160f);
            view.ContactCollectionRowPrefab = row.AddComponent<ContactCollectionRow>();
            view.ContactCollectionRowPrefab.avatarImg = Ui.Filled<AvatarBox>(row, "avatarImg");
            // The unread count shows on its badge.
            view.ContactCollectionRowPrefab.nofiObj = EngineHost.NewChild(row, "nofiObj", typeof(RectTransform));
            view.ContactCollectionRowPrefab.notiTxt = EngineHost.NewChild(view.ContactCollectionRowPrefab.nofiObj, "notiTxt", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
            Scenes.Fill(view.ContactCollectionRowPrefab);
            view.InputSearch = EngineHost.NewChild(view.gameObject, "InputSearch", typeof(RectTransform), typeof(Image), typeof(InputField)).GetComponent<InputField>();
            Scenes.Wire(view, "InputSearch", "OnChangeValueSearch");
            view.deleteInputFieldSearchBtn = EngineHost.NewChild(view.gameObject, "deleteInputFieldSearchBtn", typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>();
            view.deleteInputFieldSearchBtn.gameObject.SetActive(false);
        }

        // The friend requests: a scroller of request rows, each with accept and deny.
        private static void SetupRequests(FriendRequestViewController view)
        {
            view.scroller = Ui.Scroller(view.gameObject, "requestScroller");
            GameObject row = EngineHost.NewPrefab("RequestRow", typeof(RectTransform));
            view.FriendRequestCollectionRowPrefab = row.AddComponent<FriendRequestCollectionRow>();
            view.FriendRequestCollectionRowPrefab.avatarImg = Ui.Filled<AvatarBox>(row, "avatarImg");
            Scenes.Fill(view.FriendRequestCollectionRowPrefab);
        }

        // The chat popup: its list scrolls in the table view's own scroll rect, and the profile
        // card at its top has a sprite for each gender and for online / offline.
        private static void SetupChat(ChatFriendViewPopup chat)
        {
            if (chat._scrollRect.gameObject == chat.TableView.gameObject)
            {
                return;
            }
            Ui.Stretch(chat.TableView.gameObject);
            UnityEngine.Object.DestroyImmediate(chat._scrollRect.gameObject);
            chat._scrollRect = chat.TableView.GetComponent<ScrollRect>();
            Scenes.Set(chat.CellInfo, "spritesGender", Ui.Sprites("Female", "Male"));
            Scenes.Set(chat.CellInfo, "SpritesOnline", Ui.Sprites("Online", "Offline"));
        }

        // The report form: two choices in one group, each calling ChoseReportType when picked.
        private static void SetupReport(ReportPopup report)
        {
            if (report.GetComponent<ToggleGroup>() != null)
            {
                return;
            }
            ToggleGroup group = report.gameObject.AddComponent<ToggleGroup>();
            report.sexContentTg.group = group;
            report.genderTg.group = group;
            Scenes.Wire(report, "sexContentTg", "ChoseReportType");
            Scenes.Wire(report, "genderTg", "ChoseReportType");
        }




    }
}
