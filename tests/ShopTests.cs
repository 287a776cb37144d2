// Job 8: the daily gift, the profile bonus, the shop (the store answers unpaid) and the rewarded ad.
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests
{
    public class ShopTests
    {
        private const string OwnProfileRead = "{\"@class\":\".LogEventRequest\",\"eventKey\":\"getPlayerInfo\"}";

        // A photo in the gallery (4x4 pixels), for the wizard's main avatar.
        private const string Photo4x4 = "iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAIAAAAmkwkpAAAAEElEQVR4nGM4UREARwzEcQCR0hkB/rK5kAAAAABJRU5ErkJggg==";

        [Fact]
        public void DailyGiftClaimMarksTheDayReceivedAndTurnsTheBadgeOff()
        {
            ProgramRun run = ProgramRun.StartReturningPlayer(
                "screen", "click btnDailyGift", "wait 1", "screen", "click Day1/_getButton", "wait 1", "screen");

            Assert.Contains("btnDailyGift/DailyNotificationBox/dailyGiftBadge \"!\"", run.Screens[0]);
            Assert.Contains("popups: DailyGift", run.Screens[1]);
            Assert.Contains("Day1/dayTxt \"Day 1\"", run.Screens[1]);
            Assert.Contains("Day1/_getButton [button]", run.Screens[1]);
            Assert.Contains("Day2/_getButton [button, disabled]", run.Screens[1]);
            Assert.Single(run.Requests("claimDailyReward"));
            Assert.Contains("Day1/_receivedObject \"Received\"", run.LastScreen);
            Assert.Contains("Day1/_getButton [button, disabled]", run.LastScreen);
            Assert.DoesNotContain("dailyGiftBadge", run.LastScreen);
        }

        // Today's gift already taken: no badge, the days up to today received, nothing to claim.
        [Fact]
        public void DailyGiftTakenTodayShowsNoBadgeAndCannotBeClaimed()
        {
            ProgramRun run = ProgramRun.StartReturningPlayerWith("shop-gift-claimed.json",
                "click btnDailyGift", "wait 1", "click Day3/_getButton", "wait 1", "screen");

            Assert.DoesNotContain("dailyGiftBadge", run.LastScreen);
            Assert.Contains("Day2/_receivedObject \"Received\"", run.LastScreen);
            Assert.Contains("Day3/_receivedObject \"Received\"", run.LastScreen);
            Assert.DoesNotContain("Day4/_receivedObject", run.LastScreen);
            Assert.Contains("Day3/_getButton [button, disabled]", run.LastScreen);
            Assert.Empty(run.Requests("claimDailyReward"));
        }

        // The server refuses the claim: the day stays claimable and the badge stays on.
        [Fact]
        public void DailyGiftClaimRefusedByTheServerChangesNothing()
        {
            ProgramRun run = ProgramRun.StartReturningPlayerWith("shop-refusals.json",
                "click btnDailyGift", "wait 1", "click Day1/_getButton", "wait 1", "screen");

            Assert.Single(run.Requests("claimDailyReward"));
            Assert.Contains("Day1/_getButton [button]", run.LastScreen);
            Assert.DoesNotContain("Day1/_receivedObject", run.LastScreen);
            Assert.Contains("dailyGiftBadge \"!\"", run.LastScreen);
        }

        // A new player completes the wizard; Home offers the profile bonus, whose coins follow.
        [Fact]
        public void ProfileBonusGivesCoinsShownInTheReceiveCoinPopup()
        {
            var settings = new Dictionary<string, string>
            {
                ["GALLERY_IMAGE"] = ProgramRun.GalleryPhoto(Photo4x4)
            };
            string[] wizard =
            {
                "click _signUpButton", "wait 3",
                "click _gender/_maleButton", "click _genderFollow/_femaleButton", "click _nextButton",
                "type displayName_txt Alex", "type ageField 24", "click _nextButton",
                "click Photo0/_imagePick/_pickButton", "wait 2", "click _nextButton",
                "type _aboutText Hello there", "click _nextButton",
                "click Interest0", "click create_btn", "wait 3", "screen",
                "click _claimButton", "wait 2", "screen"
            };
            ProgramRun run = ProgramRun.Start(ProgramRun.NewDevice(), settings, ProgramRun.GrantPermissions.Concat(wizard).ToArray());

            Assert.Contains("== scene Home ==", run.Screens[0]);
            Assert.Contains("popups: BonusUpdateInfo", run.Screens[0]);
            Assert.Contains("GenBox/_genText \"500\"", run.Screens[0]);
            Assert.Single(run.Requests("BonusCoinUpdateInfoComplete"));
            Assert.Contains("ReceiveCoinPopup(Clone)/_coinText \"50 Coins\"", run.LastScreen);
            Assert.Contains("GenBox/_genText \"550\"", run.LastScreen);
            Assert.DoesNotContain("BonusUpdateInfo", run.LastScreen);
        }

        // The shop lists the server's packs; a store pack goes to the store, which answers unpaid:
        // nothing reaches the server and no coins are given.
        [Fact]
        public void ShopListsThePacksAndAStorePurchaseIsRefusedUnpaid()
        {
            ProgramRun run = ProgramRun.StartReturningPlayer(
                "click btnBuyGem", "wait 1", "screen", "click Pack2/buyBtn", "wait 2", "screen");

            Assert.Contains("popups: Shop", run.Screens[0]);
            Assert.Contains("Pack1/gemTxt \"100\"", run.Screens[0]);
            Assert.Contains("Pack1/priceTxt \"$0.99\"", run.Screens[0]);
            Assert.Contains("Pack4/gemTxt \"2600\"", run.Screens[0]);
            Assert.Contains("Pack5/gemTxt \"50\"", run.Screens[0]);
            Assert.Contains("UnityIAP: payment for pack_currency_gold_pack_2 declined", run.Log);
            Assert.Contains("Purchase failed: pack_currency_gold_pack_2", run.Log);
            Assert.Empty(run.Requests("BuyProductPackOnStore"));
            Assert.Contains("GenBox/_genText \"500\"", run.LastScreen);
            Assert.DoesNotContain("ReceiveCoin", run.LastScreen);
        }

        // A likes pack is bought on the server, with its pack; the new balance comes in the
        // server's message, with no profile read.
        [Fact]
        public void LikesPackIsBoughtWithItsPackAndTheBalanceComesFromTheServer()
        {
            ProgramRun run = ProgramRun.StartReturningPlayer("click btnBuyGem", "wait 1", "click Pack5/buyBtn", "wait 2", "screen");

            string buy = Assert.Single(run.Requests("BuyProductByLike"));
            Assert.Contains("\"pack_id\":\"pack_currency_like_pack\"", buy);
            Assert.Contains("buy success", run.Log);
            string afterBuy = run.Log.Substring(run.Log.IndexOf(buy, StringComparison.Ordinal));
            Assert.DoesNotContain(OwnProfileRead, afterBuy);
            Assert.Contains("GenBox/_genText \"550\"", run.LastScreen);
            Assert.Contains("UnityIAP: initialized", run.Log);
            Assert.DoesNotContain("UnityIAP: purchase of", run.Log);
        }

        // Too few likes: an alert and no request; the server refusing: nothing bought.
        [Fact]
        public void LikesPurchaseIsRefusedForTooFewLikesAndByTheServer()
        {
            ProgramRun run = ProgramRun.StartReturningPlayerWith("shop-refusals.json",
                "click btnBuyGem", "wait 1", "click Pack4/buyBtn", "wait 1", "screen", "click Pack5/buyBtn", "wait 1");

            Assert.Contains("desTxt \"You not enough like\"", run.LastScreen);
            string buy = Assert.Single(run.Requests("BuyProductByLike"));
            Assert.Contains("\"pack_id\":\"pack_currency_like_pack\"", buy);
            Assert.Contains("not enough like!!!", run.Log);
        }

        // Home's free-coin button: the ad plays to its end and the free gold pack is claimed.
        [Fact]
        public void RewardedAdFromHomeGivesFreeCoins()
        {
            ProgramRun run = ProgramRun.StartReturningPlayer("click btnViewAds", "wait 2", "screen");

            Assert.Contains("RewardBasedVideoAd: showing", run.Log);
            string claim = Assert.Single(run.Requests("BuyProductPackOnStore"));
            Assert.Contains("\"packID\":\"pack_currency_free_gold\"", claim);
            Assert.Contains("ReceiveCoinPopup(Clone)/_coinText \"20 Coins\"", run.LastScreen);
            Assert.Contains("GenBox/_genText \"520\"", run.LastScreen);
        }
    }
}
