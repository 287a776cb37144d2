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
                list.scroller = Scroller(c.gameObject, "scroller");
                list.cellViewPrefab = InviteCellPrefab();
                list.cellSize = 200f;
            });
        }

        private static void SetupDiscoverView(Component view)
        {
            GameObject notification = EngineHost.NewChild(view.gameObject, "popupNotification", typeof(RectTransform));
            Scenes.Set(view, "popupNotification", notification);
            Scenes.Set(view, "btnRequestNotification", NewButton(notification, "btnRequestNotification"));
            Scenes.Set(view, "btnClosePopupNoti", NewButton(notification, "btnClosePopupNoti"));

            // The message panel opens for the card whose send button was tapped.
            GameObject message = EngineHost.NewChild(view.gameObject, "popupChatMessage", typeof(RectTransform));
            message.SetActive(false);
            Scenes.Set(view, "popupChatMessage", message);
            Scenes.Set(view, "avatarBox", Filled(message, "avatarBox", typeof(AvatarBox)));
            Scenes.Set(view, "inputFieldMessage", EngineHost.NewChild(message, "inputFieldMessage", typeof(RectTransform), typeof(InputField)).GetComponent<InputField>());
            Scenes.Set(view, "btnSendMessage", NewButton(message, "btnSendMessage"));
            Scenes.Set(view, "btnExitChatMessage", NewButton(message, "btnExitChatMessage"));
        }

        // A discover card: its texts, gender and online icons (two sprites each), avatar, about
        // texts, and the report and send buttons with the sent tick.
        private static DiscoverCell DiscoverCellPrefab()
        {
            GameObject prefab = EngineHost.NewPrefab("DiscoverCell", typeof(RectTransform));
            var cell = prefab.AddComponent<DiscoverCell>();
            Scenes.Set(cell, "spritesGender", Sprites("Male", "Female"));
            Scenes.Set(cell, "SpritesOnline", Sprites("Online", "Offline"));
            Scenes.Set(cell, "avatar", Filled(prefab, "avatar", typeof(AvatarBox)));
            Scenes.Fill(cell);
            return cell;
        }

        // A received invite: the avatar button that opens the chat, the "new" mark and the time left.
        private static EnhancedScrollerDemos.RequestFrom.CellView InviteCellPrefab()
        {
            GameObject prefab = EngineHost.NewPrefab("InviteCell", typeof(RectTransform));
            var cell = prefab.AddComponent<EnhancedScrollerDemos.RequestFrom.CellView>();
            Scenes.Set(cell, "avatarBox", Filled(prefab, "avatarBox", typeof(AvatarBox)));
            Scenes.Set(cell, "coolDownTimer", Filled(prefab, "coolDownTimer", typeof(CoolDownTimer)));
            Scenes.Fill(cell);
            return cell;
        }

        // A scroller over the whole of its parent, as the list views lay it out.
        private static EnhancedScroller Scroller(GameObject parent, string name)
        {
            GameObject go = EngineHost.NewChild(parent, name, typeof(RectTransform), typeof(ScrollRect), typeof(EnhancedScroller));
            var rect = (RectTransform)go.transform;
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.sizeDelta = Vector2.zero;
            return go.GetComponent<EnhancedScroller>();
        }

        private static Button NewButton(GameObject parent, string name)
        {
            return EngineHost.NewChild(parent, name, typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>();
        }

        private static Sprite[] Sprites(params string[] names)
        {
            var sprites = new Sprite[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                sprites[i] = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
                sprites[i].name = names[i];
            }
            return sprites;
        }

        // A script of the program on its own child object, its references filled as the scene sets them.
        private static Component Filled(GameObject parent, string name, System.Type script)
        {
            Component c = EngineHost.NewChild(parent, name, typeof(RectTransform)).AddComponent(script);
            Scenes.Fill(c);
            return c;
        }
    }
}
