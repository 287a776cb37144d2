// Job 6: Discover: the card list, the notification opt-in, invites sent from a card (ten free, then
// coins), invites received with their countdown, gone once they expire.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class DiscoverTests
    {
        private static readonly string[] ToDiscover = { "click btnDiscover", "wait 2" };

        // The card on top gets the message: the last one whose send button still shows.
        private static readonly string[] SendFromCard =
        {
            "click btnSend", "wait 1", "type inputFieldMessage Hi!", "click btnSendMessage", "wait 1"
        };

        // The first start of a returning player on the device: Home after sign-up.
        private static ProgramRun FirstStart(string device, params string[] commands)
        {
            return ProgramRun.StartReturningPlayer(device, ProgramRun.ReturningPlayer(), commands);
        }

        // A later start on the same device: the saved login goes straight to Home.
        private static ProgramRun NextStart(string device, params string[] commands)
        {
            return ProgramRun.Start(device, ProgramRun.ReturningPlayer(), new[] { "wait 3" }.Concat(commands).ToArray());
        }

        // The coins each discover invite of the run was sent with.
        private static int[] InviteCoins(ProgramRun run)
        {
            return run.Requests("SendInviteDiscover").Select(l => int.Parse(Regex.Match(l, "\"coin\":(\\d+)").Groups[1].Value)).ToArray();
        }

        // The screen lines of the card that shows the given name and age.
        private static string[] Card(string screen, string nameAndAge)
        {
            string name = ProgramRun.Lines(screen, "/nameAndAge \"" + nameAndAge + "\"").FirstOrDefault();
            Assert.True(name != null, "no card of " + nameAndAge);
            string cell = name.Substring(0, name.LastIndexOf("/nameAndAge ", StringComparison.Ordinal) + 1);
            return screen.Split('\n').Where(l => l.StartsWith(cell, StringComparison.Ordinal)).ToArray();
        }

        // The device's clock passes a saved moment: the value is moved a day back.
        private static void DayPasses(string device, string key, Func<long, long> dayBack)
        {
            JsonObject prefs = ProgramRun.Prefs(device);
            prefs[key] = dayBack(long.Parse((string)prefs[key])).ToString();
            File.WriteAllText(ProgramRun.PrefsFile(device), prefs.ToJsonString());
        }

        // The Discover tab lists the server's players as cards; the notification opt-in shows on
        // the first visit only; a card's report button opens the report.
        [Fact]
        public void DiscoverListsTheServersPlayersAndAsksForNotificationsOnce()
        {
            string device = ProgramRun.NewDevice();
            ProgramRun run = FirstStart(device,
                "click btnDiscover", "wait 2", "screen", "click btnRequestNotification", "wait 1", "screen",
                "click btnHome", "wait 1", "click btnDiscover", "wait 2", "screen", "click btnReport", "wait 1", "screen");

            Assert.Equal(2, run.Requests("GetDiscover").Length);
            string first = run.Screens[0];
            Assert.Contains("== scene Discover ==", first);
            Assert.Contains("popupNotification/btnRequestNotification [button]", first);
            string[] chloe = Card(first, "Chloe, 22");
            Assert.Contains(chloe, l => l.EndsWith("/location \"France\""));
            Assert.Contains(chloe, l => l.EndsWith("/like \"33\""));
            Assert.Contains(chloe, l => l.EndsWith("/TextContentAbout \"Dancing every day.\""));
            Assert.Contains(chloe, l => l.EndsWith("/btnSend [button]"));
            Assert.NotEmpty(Card(first, "Dan, 30"));
            Assert.NotEmpty(Card(first, "Emma, 24"));

            Assert.DoesNotContain("popupNotification", run.Screens[1]);
            Assert.Equal(1, (int)ProgramRun.Prefs(device)["NOTIFICATION_ON"]);
            Assert.Contains("== scene Discover ==", run.Screens[2]);
            Assert.DoesNotContain("popupNotification", run.Screens[2]);
            Assert.NotEmpty(Card(run.Screens[2], "Chloe, 22"));
            Assert.Contains("popups: Report", run.LastScreen);
        }

        // A card's send opens the message panel; the invite goes with its message as one of the
        // free sends, the panel closes, the card shows its tick instead of the send button, and
        // the chat with the player starts with the message.
        [Fact]
        public void CardSendsAnInviteWithItsMessageAsAFreeSend()
        {
            string device = ProgramRun.NewDevice();
            ProgramRun run = FirstStart(device,
                "click btnDiscover", "wait 2", "click btnRequestNotification", "click btnSend", "wait 1", "screen",
                "type inputFieldMessage Hi Emma!", "click btnSendMessage", "wait 1", "screen");

            Assert.Contains("popupChatMessage/inputFieldMessage [input] \"\"", run.Screens[0]);
            Assert.Contains("popupChatMessage/btnSendMessage [button]", run.Screens[0]);
            Assert.Contains("\"coin\":0,\"message\":\"Hi Emma!\",\"target_id\":\"p_emma\"", run.Requests("SendInviteDiscover").Single());
            Assert.DoesNotContain("popupChatMessage", run.LastScreen);
            Assert.DoesNotContain(Card(run.LastScreen, "Emma, 24"), l => l.Contains("/btnSend "));
            Assert.Contains(Card(run.LastScreen, "Dan, 30"), l => l.EndsWith("/btnSend [button]"));
            JsonObject prefs = ProgramRun.Prefs(device);
            Assert.Equal(9, (int)prefs["COUNT_TIME_FREE_INVITE_DISCOVER"]);
            Assert.Contains("p_emma", (string)prefs["CHAT_USERS"]);
        }

        // A send the server refuses still closes the panel and uses the free send, but starts no
        // chat; the card shows its tick, so the player is not sent to twice.
        [Fact]
        public void RefusedInviteStartsNoChat()
        {
            string device = ProgramRun.NewDevice();
            ProgramRun run = ProgramRun.StartReturningPlayer(device, ProgramRun.ReturningPlayer("discover-send-fails.json"),
                ToDiscover.Append("click btnRequestNotification").Concat(SendFromCard).Append("screen").ToArray());

            Assert.Contains("\"error\":{\"target_id\":\"NOT_AVAILABLE\"}", run.Log);
            Assert.DoesNotContain("popupChatMessage", run.LastScreen);
            Assert.DoesNotContain(Card(run.LastScreen, "Emma, 24"), l => l.Contains("/btnSend "));
            JsonObject prefs = ProgramRun.Prefs(device);
            Assert.Equal(9, (int)prefs["COUNT_TIME_FREE_INVITE_DISCOVER"]);
            Assert.DoesNotContain("p_emma", (string)prefs["CHAT_USERS"] ?? "");
        }

        // Ten sends are free; the next ones cost DiscoverManager.COIN_INVITE coins until a day has
        // passed since the last free one, when ten are free again.
        [Fact]
        public void InvitesCostCoinsOnceTheTenFreeSendsAreUsedUntilTheNextDay()
        {
            string device = ProgramRun.NewDevice();
            // One to each of the three cards.
            string[] sendThree = SendFromCard.Concat(SendFromCard).Concat(SendFromCard).ToArray();
            var coins = new List<int>();
            coins.AddRange(InviteCoins(FirstStart(device, ToDiscover.Append("click btnRequestNotification").Concat(sendThree).ToArray())));
            Assert.Equal(7, (int)ProgramRun.Prefs(device)["COUNT_TIME_FREE_INVITE_DISCOVER"]);
            coins.AddRange(InviteCoins(NextStart(device, ToDiscover.Concat(sendThree).ToArray())));
            coins.AddRange(InviteCoins(NextStart(device, ToDiscover.Concat(sendThree).ToArray())));
            coins.AddRange(InviteCoins(NextStart(device, ToDiscover.Concat(SendFromCard).Concat(SendFromCard).ToArray())));
            Assert.Equal(Enumerable.Repeat(0, 10).Append(10), coins);
            Assert.Equal(0, (int)ProgramRun.Prefs(device)["COUNT_TIME_FREE_INVITE_DISCOVER"]);

            DayPasses(device, "TIME_FREE_INVITE_DISCOVER", ticks => ticks - TimeSpan.TicksPerDay);
            ProgramRun nextDay = NextStart(device, ToDiscover.Concat(SendFromCard).ToArray());
            Assert.Equal(new[] { 0 }, InviteCoins(nextDay));
            Assert.Equal(9, (int)ProgramRun.Prefs(device)["COUNT_TIME_FREE_INVITE_DISCOVER"]);
        }

        // A pushed invite from a stranger is listed with its day-long countdown and opens the chat;
        // one from a friend is not listed. The day after, the invite is gone, and so is the
        // stranger's chat.
        [Fact]
        public void PushedInviteIsListedWithItsCountdownAndGoneOnceItExpires()
        {
            string device = ProgramRun.NewDevice();
            ProgramRun first = FirstStart(device,
                "click btnNotification", "wait 1",
                "push {\"@class\":\".ScriptMessage\",\"extCode\":\"invite_discover_msg\",\"data\":{\"player_id\":\"p_anna\"}}",
                "push {\"@class\":\".ScriptMessage\",\"extCode\":\"invite_discover_msg\",\"data\":{\"player_id\":\"p_dan\"}}",
                "push {\"@class\":\".ScriptMessage\",\"extCode\":\"chat_message\",\"data\":{\"player_id\":\"p_dan\",\"message\":\"Hi there\"}}",
                "wait 2", "screen", "click InviteCell(Clone)/btnDetail", "wait 1", "screen");

            string[] invites = first.Screens[0].Split('\n').Where(l => l.Contains("/InviteCell(Clone)/coolDownTimer/timeText ")).ToArray();
            Assert.Matches("timeText \"23h 59m \\d\\ds \"$", Assert.Single(invites));
            Assert.Contains("popups: ChatFriend", first.LastScreen);
            Assert.Contains("ChatFriendViewPopup(Clone)/nameTxt \"Dan\"", first.LastScreen);
            Assert.Equal("[\"p_dan\"]", (string)ProgramRun.Prefs(device)["INVITE_DISCOVER"]);
            Assert.Contains("p_dan", (string)ProgramRun.Prefs(device)["CHAT_USERS"]);

            DayPasses(device, "DISCOVER_INVITE_TIME_KEY_p_dan", ms => ms - (long)TimeSpan.FromDays(1).TotalMilliseconds);
            ProgramRun nextDay = NextStart(device, "click btnNotification", "wait 1", "screen");
            Assert.Contains("== scene Notification ==", nextDay.LastScreen);
            Assert.DoesNotContain("InviteCell", nextDay.LastScreen);
            Assert.Equal("[]", (string)ProgramRun.Prefs(device)["INVITE_DISCOVER"]);
            Assert.DoesNotContain("p_dan", (string)ProgramRun.Prefs(device)["CHAT_USERS"]);
        }
    }
}
