// Job 3: Home and its menu bar, the own profile, the name and age edit, the about/interests/photos
// edit, the blur switch and the search-gender setting with its coin rule.
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Tests
{
    public class HomeTests
    {
        // The server's word that the player's coins are now the given number.
        private static string CoinsBecome(int gem)
        {
            return "push {\"@class\":\".ScriptMessage\",\"extCode\":\"player_info_change\",\"data\":{\"gem\":" + gem + "}}";
        }

        // A returning player's Home: the coins, the badge for the pending friend request, no
        // profile-bonus popup; the filter panel swaps the filter button for the close buttons; the
        // solo-mode button opens the game center.
        [Fact]
        public void HomeShowsCoinsAndBadgeAndOpensTheFilterPanelAndGameCenter()
        {
            ProgramRun run = ProgramRun.StartReturningPlayer(
                "screen", "click filterBtn", "wait 1", "screen", "click tapFilterCloseBtn", "wait 1",
                "click HomeView/btnGameCenter", "wait 1", "screen");

            Assert.Contains("== scene Home ==", run.Screens[0]);
            Assert.Contains("GenBox/_genText \"500\"", run.Screens[0]);
            Assert.Contains("NotificationBox/_newObject \"new\"", run.Screens[0]);
            Assert.Contains("popups: none", run.Screens[0]);
            Assert.Contains("HomeView/filterCloseBtn [button]", run.Screens[1]);
            Assert.DoesNotContain("HomeView/filterBtn ", run.Screens[1]);
            Assert.Contains("HomeView/filterBtn [button]", run.LastScreen);
            Assert.DoesNotContain("HomeView/filterCloseBtn", run.LastScreen);
            Assert.Equal("popups: GameCenter", ProgramRun.Popups(run.LastScreen));
        }

        // The bar's tabs load their scenes; its filter button opens the search setting except on
        // Discover.
        [Fact]
        public void MenuBarTabsSwitchScenesAndItsFilterButtonOpensSearchSettingOutsideDiscover()
        {
            ProgramRun run = ProgramRun.StartReturningPlayer(
                "click btnDiscover", "wait 1", "click btnFilter", "wait 1", "screen",
                "click btnNotification", "wait 1", "screen",
                "click btnHome", "wait 1", "click btnFilter", "wait 1", "screen");

            Assert.Contains("== scene Discover ==", run.Screens[0]);
            Assert.Contains("popups: none", run.Screens[0]);
            Assert.Contains("== scene Notification ==", run.Screens[1]);
            Assert.Contains("== scene Home ==", run.LastScreen);
            Assert.Contains("GenBox/_genText \"500\"", run.LastScreen);
            Assert.Contains("popups: SearchSetting", run.LastScreen);
        }

        // The profile popup shows the player; its buttons open their popups, the replay button
        // says there is no video yet, and the blur switch is saved.
        [Fact]
        public void ProfilePopupShowsThePlayerAndOpensItsPopups()
        {
            string device = ProgramRun.NewDevice();
            ProgramRun run = ProgramRun.StartReturningPlayer(device, ProgramRun.ReturningPlayer(), ProgramRun.Script(ProgramRun.OpenProfile, new[]
            {
                "screen",
                "click _switchButton/_button",
                "click ProfilePopup(Clone)/btnVideoReplay", "wait 1", "screen",
                "click ProfilePopup(Clone)/uploadImageBtn", "click ProfilePopup(Clone)/btnShop",
                "click ProfilePopup(Clone)/btnGift", "click ProfilePopup(Clone)/btnHistory",
                "click ProfilePopup(Clone)/btnGameCenter", "wait 1", "screen"
            }));

            string profile = run.Screens[0];
            Assert.Contains("popups: Profile", profile);
            Assert.Contains("ProfilePopup(Clone)/likeTxt \"120\"", profile);
            Assert.Contains("ProfilePopup(Clone)/gemTxt \"500\"", profile);
            Assert.Contains("ProfilePopup(Clone)/nameTxt \"Alex\"", profile);
            Assert.Contains("ProfilePopup(Clone)/ageTxt \"24\"", profile);
            Assert.Contains("ProfilePopup(Clone)/locationTxt \"VN\"", profile);
            Assert.Contains("ProfilePopup(Clone)/idTxt \"ID: p_me\"", profile);
            Assert.Contains("\"No video to show\"", run.Screens[1]);
            string popups = ProgramRun.Popups(run.LastScreen);
            foreach (string name in new[] { "Profile", "UpdateInfo", "Shop", "DailyGift", "HistoryFriendRequest", "GameCenter" })
            {
                Assert.Contains(name, popups);
            }
            Assert.Equal(0, (int)ProgramRun.Prefs(device)["BLUR_SETTING"]);
        }

        // The name and age edit: a short name and an under-age age are refused and nothing is
        // sent; good ones are saved, the edit closes and the profile shows them.
        [Fact]
        public void EditProfileRefusesBadNameAndAgeThenSavesAndTheProfileShowsIt()
        {
            ProgramRun run = ProgramRun.StartReturningPlayer(ProgramRun.Script(ProgramRun.OpenProfile, new[]
            {
                "click btnEditProfile", "wait 1", "screen",
                "type nameIP Al", "click okBtn", "wait 1", "screen",
                "type nameIP Alexandra", "type ageIP 15", "click okBtn", "wait 1", "screen",
                "click MessagePopup(Clone)/_okeButton", "wait 1",
                "type ageIP 30", "click okBtn", "wait 2", "screen"
            }));

            Assert.Contains("EditFrofilePopup(Clone)/nameIP [input] \"Alex\"", run.Screens[0]);
            Assert.Contains("EditFrofilePopup(Clone)/ageIP [input] \"24\"", run.Screens[0]);
            Assert.Contains("\"Your username must be bettween 3 and 20 characters long.\"", run.Screens[1]);
            Assert.Equal("popups: Profile, EditProfile", ProgramRun.Popups(run.Screens[1]));
            Assert.Contains("This dating app only for user above 18+", run.Screens[2]);
            Assert.Contains("EditProfile", ProgramRun.Popups(run.Screens[2]));
            Assert.Equal("popups: Profile", ProgramRun.Popups(run.LastScreen));
            Assert.Contains("ProfilePopup(Clone)/nameTxt \"Alexandra\"", run.LastScreen);
            Assert.Contains("ProfilePopup(Clone)/ageTxt \"30\"", run.LastScreen);
            string update = Assert.Single(run.Requests("updatePlayerInfo"));
            Assert.Contains("\"displayName\":\"Alexandra\"", update);
            Assert.Contains("\"age\":30", update);
        }

        // About, interests and a photo from the gallery: the photo is kept on the device at once,
        // the about text and interests go to the server when the popup closes.
        [Fact]
        public void UpdateInfoSavesAboutInterestsAndPhoto()
        {
            string device = ProgramRun.NewDevice();
            Dictionary<string, string> settings = ProgramRun.ReturningPlayer();
            // A one-pixel PNG.
            settings["GALLERY_IMAGE"] = ProgramRun.GalleryPhoto("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC");
            ProgramRun run = ProgramRun.StartReturningPlayer(device, settings, ProgramRun.Script(ProgramRun.OpenProfile, new[]
            {
                "click uploadImageBtn", "wait 1", "screen",
                "type UpdateInfoPopup(Clone)/inputField I like hiking.", "click Interest2/toggle",
                "click Photo1/_imagePick/_pickButton", "wait 2", "screen",
                "click UpdateInfoPopup(Clone)/BtnClose", "wait 2", "screen"
            }));

            Assert.Contains("UpdateInfoPopup(Clone)/inputField [input] \"Hi, I'm Alex.\"", run.Screens[0]);
            Assert.Contains("Interest0/toggle [toggle on]", run.Screens[0]);
            Assert.Contains("Interest2/toggle [toggle off]", run.Screens[0]);
            Assert.Contains("Interest3/toggle [toggle on]", run.Screens[0]);
            Assert.True(File.Exists(Path.Combine(device, "avatar", "player_avatar_p_me_1")));
            Assert.Equal("[1]", (string)ProgramRun.Prefs(device)["PLAYER_AVATAR_SLOTS_p_me"]);
            Assert.Equal("popups: Profile", ProgramRun.Popups(run.LastScreen));
            string[] updates = run.Requests("updatePlayerInfo");
            Assert.Equal(2, updates.Length);
            Assert.All(updates, u => Assert.Contains("\"about\":\"I like hiking.\"", u));
            Assert.Contains("\"interesting\":{\"interesting\":[0,2,3]}", updates[1]);
        }

        // The search-gender coin rule: with fewer than 9 coins a male-only search falls back to
        // both and the shop is offered; coins arriving show the coins popup, and then the choice is
        // kept and saved. The rewarded-ad button reaches the ad.
        [Fact]
        public void SearchGenderNeedsCoinsAndIsSavedWhenPaid()
        {
            string device = ProgramRun.NewDevice();
            ProgramRun run = ProgramRun.StartReturningPlayer(device, ProgramRun.ReturningPlayer(),
                CoinsBecome(5), "wait 1", "screen",
                "click btnFilter", "wait 1", "click maleTg", "wait 1", "screen",
                "click MessagePopup(Clone)#2/_okeButton", "wait 1", "screen",
                "click ShopPopup(Clone)/BtnClose", "click MessagePopup(Clone)/BtnClose", "wait 1",
                CoinsBecome(100), "wait 1", "screen",
                "click ReceiveCoinPopup(Clone)/BtnClose", "wait 1", "click maleTg", "wait 1", "screen",
                "click viewAdsBtn", "wait 1");

            // A loss of coins shows no coins popup.
            Assert.Contains("GenBox/_genText \"5\"", run.Screens[0]);
            Assert.Contains("popups: none", run.Screens[0]);
            string refused = run.Screens[1];
            Assert.Contains("SearchSettingPopup(Clone)/bothTg [toggle on]", refused);
            Assert.Contains("SearchSettingPopup(Clone)/maleTg [toggle off]", refused);
            Assert.Contains("\"Not enough gold\"", refused);
            Assert.Contains("Shop", ProgramRun.Popups(run.Screens[2]));
            Assert.Contains("ReceiveCoinPopup(Clone)/_coinText \"95 Coins\"", run.Screens[3]);
            Assert.Contains("GenBox/_genText \"100\"", run.Screens[3]);
            Assert.Contains("SearchSettingPopup(Clone)/gemTxt \"100\"", run.Screens[3]);
            Assert.Contains("SearchSettingPopup(Clone)/maleTg [toggle on]", run.Screens[4]);
            Assert.Contains("SearchSettingPopup(Clone)/bothTg [toggle off]", run.Screens[4]);
            Assert.DoesNotContain("\"Not enough gold\"", run.Screens[4]);
            Assert.Equal(1, (int)ProgramRun.Prefs(device)["SEARCH_GENDER"]);
            Assert.Contains("RewardBasedVideoAd: showing", run.Log);
        }
    }
}
