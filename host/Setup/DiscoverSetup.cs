// The discover job's scenes as their scene files hold them: "Discover" (the card list of
// DiscoverScroll, full screen, and DiscoverView's two panels: the notification opt-in and the
// invite message), and the received-invite list of "Notification" (EnhancedScrollerDemos.RequestFrom).
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public sealed class DiscoverSetup : ISceneSetup
    {
        private const string InviteList = "EnhancedScrollerDemos.RequestFrom.Controller";

        public void Register()
        {
            Scenes.Add("Discover", "DiscoverView");
            Scenes.Add("Notification", InviteList);
            Scenes.Setup("DiscoverScroll", c =>
            {
                // The list scrolls on the view's own object, so its drags reach the view too.
                c.gameObject.AddComponent<ScrollRect>().content = (RectTransform)EngineHost.NewChild(c.gameObject, "Container", typeof(RectTransform)).transform;
                Scenes.Set(c, "myScroller", c.gameObject.AddComponent<EnhancedScroller>());
                Scenes.Set(c, "discoverCell", DiscoverCellPrefab());
                // Pulled this far past the top, a release refreshes the list.
                Scenes.Set(c, "pullDownThreshold", 200f);
            });
            Scenes.Setup("DiscoverView", SetupDiscoverView);
            Scenes.Setup(InviteList, c =>
            {
                var list = (EnhancedScrollerDemos.RequestFrom.Controller)c;
                list.scroller = Ui.Scroller(c.gameObject, "scroller");
                list.cellViewPrefab = InviteCellPrefab();
                list.cellSize = 200f;
            });
        }

        private static void SetupDiscoverView(Component view)
        {
            GameObject notification = EngineHost.NewChild(view.gameObject, "popupNotification", typeof(RectTransform));
            Scenes.Set(view, "popupNotification", notification);
            Scenes.Set(view, "btnRequestNotification", Ui.Button(notification, "btnRequestNotification"));
            Scenes.Set(view, "btnClosePopupNoti", Ui.Button(notification, "btnClosePopupNoti"));

            // The message panel opens for the card whose send button was tapped.
            GameObject message = EngineHost.NewChild(view.gameObject, "popupChatMessage", typeof(RectTransform));
            message.SetActive(false);
            Scenes.Set(view, "popupChatMessage", message);
            Scenes.Set(view, "avatarBox", Ui.Filled<AvatarBox>(message, "avatarBox"));
            Scenes.Set(view, "inputFieldMessage", EngineHost.NewChild(message, "inputFieldMessage", typeof(RectTransform), typeof(InputField)).GetComponent<InputField>());
            Scenes.Set(view, "btnSendMessage", Ui.Button(message, "btnSendMessage"));
            Scenes.Set(view, "btnExitChatMessage", Ui.Button(message, "btnExitChatMessage"));
        }

        // A discover card: its texts, gender and online icons (two sprites each), avatar, about
        // texts, and the report and send buttons with the sent tick.
        private static DiscoverCell DiscoverCellPrefab()
        {
            GameObject prefab = EngineHost.NewPrefab("DiscoverCell", typeof(RectTransform));
            var cell = prefab.AddComponent<DiscoverCell>();
            Scenes.Set(cell, "spritesGender", Ui.Sprites("Female", "Male"));
            Scenes.Set(cell, "SpritesOnline", Ui.Sprites("Online", "Offline"));
            Scenes.Set(cell, "avatar", Ui.Filled<AvatarBox>(prefab, "avatar"));
            Scenes.Fill(cell);
            return cell;
        }

        // A received invite: the avatar button that opens the chat, the "new" mark and the time left.
        private static EnhancedScrollerDemos.RequestFrom.CellView InviteCellPrefab()
        {
            GameObject prefab = EngineHost.NewPrefab("InviteCell", typeof(RectTransform));
            var cell = prefab.AddComponent<EnhancedScrollerDemos.RequestFrom.CellView>();
            Scenes.Set(cell, "avatarBox", Ui.Filled<AvatarBox>(prefab, "avatarBox"));
            Scenes.Set(cell, "coolDownTimer", Ui.Filled<CoolDownTimer>(prefab, "coolDownTimer"));
            Scenes.Fill(cell);
            return cell;
        }




    }
}
