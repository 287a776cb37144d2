// Scene setup for the video part (job 7): what the "FindMatch" and "VideoConnect" scene files set
// on the match search and the video call (the like badges, the invite panels, the blur overlay,
// the time limit) and on the call's child views: the mini chat, the gift view and the vimoji panel
// with their cell prefabs.
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public sealed class VideoSetup : ISceneSetup
    {
        public void Register()
        {
            Scenes.Setup("FindMatchView", c => SetupFindMatch((FindMatchView)c));
            Scenes.Setup("CallVideoQuickView", c => SetupCall((CallVideoQuickView)c));
        }

        // The search screen: my side, and the opponent's side shown once a match is found.
        private static void SetupFindMatch(FindMatchView view)
        {
            view.myAvatarBox = Ui.Filled<AvatarBox>(view.gameObject, "myAvatarBox");
            view.groupMatchSuccess = new GroupMatchSuccess();
            GameObject opponent = Ui.Child(view.gameObject, "opponentObj");
            Scenes.Set(view.groupMatchSuccess, "_opponentObj", opponent);
            view.opponentAvatarBox = Ui.Filled<AvatarBox>(opponent, "opponentAvatarBox");
            view.opponentNameTxt = Text(opponent, "opponentNameTxt");
        }

        private static void SetupCall(CallVideoQuickView view)
        {
            GameObject root = view.gameObject;
            view.avatarFriendImg = Ui.Filled<AvatarBox>(root, "avatarFriendImg");
            Scenes.Set(view, "_swipeDirection", Ui.Filled<SwipeDirection>(root, "_swipeDirection"));

            // The like button's two states: not yet liked, liked.
            Scenes.Set(view, "statusLike", new[] { Ui.Child(root, "statusLike0"), Ui.Child(root, "statusLike1") });

            // The back button's 5 s lock shows as a fill with its count.
            Image countDown = Ui.Child(root, "_countDownImage", typeof(Image)).GetComponent<Image>();
            Scenes.Set(view, "_countDownImage", countDown);
            view.coolDownTxt = Text(countDown.gameObject, "coolDownTxt");

            // The stranger time limit.
            GameObject limit = Ui.Child(root, "_limitObj");
            Scenes.Set(view, "_limitObj", limit);
            Scenes.Set(view, "_limitCountDownText", Text(limit, "_limitCountDownText"));

            // The overlay over a partner who does not face the camera, with its "start anyway" and
            // the saved blur switch.
            GameObject blur = Ui.Child(root, "_blur");
            Scenes.Set(view, "_blur", blur);
            view.desBlurTxt = Text(blur, "desBlurTxt");
            view.oKbtn = Button(blur, "oKbtn");
            view.switchBlurBtn = Ui.Filled<SwitchButton>(blur, "switchBlurBtn");

            // The invite panels slide in from the side: each holds its invite, accept and deny
            // buttons and the waiting mark; a tab opens and closes it.
            view.FDanceRect = (RectTransform)Ui.Child(root, "FDanceRect").transform;
            view.FDrawRect = (RectTransform)Ui.Child(root, "FDrawRect").transform;
            InvitePanel(view.FDanceRect.gameObject, "FDance", out view.showGameFDanceBtn, out view.hideGameFDanceBtn,
                out view.inviteGameFDanceBtn, out view.acceptGameFDanceBtn, out view.denyGameFDanceBtn, out view.loadingFDanceObj);
            InvitePanel(view.FDrawRect.gameObject, "FDraw", out view.showGameFDrawBtn, out view.hideGameFDrawBtn,
                out view.inviteGameFDrawBtn, out view.acceptGameFDrawBtn, out view.denyGameFDrawBtn, out view.loadingFDrawObj);

            Scenes.Set(view, "miniChat", MiniChat(root));
            view.giftView = GiftView(root);
            view.groupEffect = Ui.Filled<GroupEffect>(root, "groupEffect");

            // The vimoji panel slides up from below the call.
            view.emojiRT = (RectTransform)Ui.Child(root, "emojiRT").transform;
            view.emojiRT.sizeDelta = new Vector2(720f, 320f);
            var emoji = view.emojiRT.gameObject.AddComponent<VideoEmojiViewController>();
            emoji.myScroller = Ui.Scroller(view.emojiRT.gameObject, "emojiScroller");
            emoji.emojiRow = EmojiRowPrefab();
        }

        private static void InvitePanel(GameObject panel, string game, out Button show, out Button hide, out Button invite,
            out Button accept, out Button deny, out GameObject loading)
        {
            show = Button(panel, "showGame" + game + "Btn");
            hide = Button(panel, "hideGame" + game + "Btn");
            invite = Button(panel, "inviteGame" + game + "Btn");
            accept = Button(panel, "acceptGame" + game + "Btn");
            deny = Button(panel, "denyGame" + game + "Btn");
            loading = Ui.Child(panel, "loading" + game + "Obj");
            hide.gameObject.SetActive(false);
            accept.gameObject.SetActive(false);
            deny.gameObject.SetActive(false);
            loading.SetActive(false);
        }

        // The call's chat: a scroller of my and the partner's lines.
        private static MiniChat MiniChat(GameObject root)
        {
            GameObject go = Ui.Child(root, "miniChat");
            Ui.Stretch(go);
            var chat = go.AddComponent<MiniChat>();
            Scenes.Set(chat, "_scroll", Ui.Scroller(go, "chatScroller"));
            Scenes.Set(chat, "_myChatCellPrefab", ChatRowPrefab("MyChatRow"));
            Scenes.Set(chat, "_othersChatCellPrefab", ChatRowPrefab("OthersChatRow"));
            Scenes.Fill(chat);
            return chat;
        }

        private static ChatFriendCollectionRow ChatRowPrefab(string name)
        {
            GameObject prefab = EngineHost.NewPrefab(name, typeof(RectTransform));
            var row = prefab.AddComponent<ChatFriendCollectionRow>();
            row.avatarImg = Ui.Filled<AvatarBox>(prefab, "avatarImg");
            row.contentTxt = Text(prefab, "contentTxt");
            ((RectTransform)row.contentTxt.transform).sizeDelta = new Vector2(500f, 40f);
            Scenes.Fill(row);
            return row;
        }

        // The gift picker: the gift list (shown by the gift button) with its send and close
        // buttons, the price of the chosen gift, and the notice of a gift sent or received.
        private static GiftView GiftView(GameObject root)
        {
            GameObject go = Ui.Child(root, "giftView");
            Ui.Stretch(go);
            var gifts = go.AddComponent<GiftView>();
            GameObject scroll = Ui.Child(go, "scrollGift");
            Ui.Stretch(scroll);
            gifts.scrollGift = scroll;
            gifts.myScroller = Ui.Scroller(scroll, "giftScroller");
            gifts.myScroller.scrollDirection = EnhancedScroller.ScrollDirectionEnum.Horizontal;
            gifts.closeBtn = Button(scroll, "closeBtn");
            gifts.valueCoin = Text(scroll, "valueCoin");
            gifts.sendGiftBtn = Button(go, "sendGiftBtn");
            gifts.sendGiftBtn.gameObject.SetActive(false);
            gifts.giftItem = GiftItemPrefab();
            gifts.sendGiftView = SendGiftPrefab();
            Scenes.Fill(gifts);
            return gifts;
        }

        private static GiftItem GiftItemPrefab()
        {
            GameObject prefab = EngineHost.NewPrefab("GiftItem", typeof(RectTransform));
            var item = prefab.AddComponent<GiftItem>();
            Scenes.Fill(item);
            return item;
        }

        private static SendGiftView SendGiftPrefab()
        {
            GameObject prefab = EngineHost.NewPrefab("SendGiftView", typeof(RectTransform));
            var notice = prefab.AddComponent<SendGiftView>();
            notice.rectTransform = (RectTransform)prefab.transform;
            notice.avatarBox = Ui.Filled<AvatarBox>(prefab, "avatarBox");
            Scenes.Fill(notice);
            return notice;
        }

        // A row of six vimoji, each an icon button under the cell's first child.
        private static VideoEmojiCollectionRow EmojiRowPrefab()
        {
            GameObject prefab = EngineHost.NewPrefab("EmojiRow", typeof(RectTransform));
            var row = prefab.AddComponent<VideoEmojiCollectionRow>();
            row.cellViews = new VideoEmojiItem[6];
            for (int i = 0; i < row.cellViews.Length; i++)
            {
                GameObject cell = EngineHost.NewChild(prefab, "emoji" + i, typeof(RectTransform));
                var item = cell.AddComponent<VideoEmojiItem>();
                GameObject content = Ui.Child(cell, "content");
                item.iconImg = Ui.Child(content, "iconImg", typeof(Image)).GetComponent<Image>();
                item.useBtn = Button(content, "useBtn");
                row.cellViews[i] = item;
            }
            return row;
        }




        private static Text Text(GameObject parent, string name)
        {
            return Ui.Child(parent, name, typeof(Text)).GetComponent<Text>();
        }

        private static Button Button(GameObject parent, string name)
        {
            return Ui.Child(parent, name, typeof(Image), typeof(Button)).GetComponent<Button>();
        }

    }
}
