// Jobs 4 and 5: the friend list and its search, the chat with a friend, friend requests, a request
// sent from the recent players (and its coin rule), and a report.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    public class FriendsTests
    {
        private const string Rows = "ContactViewController/contactScroller/Container/ContactRow(Clone)/nameTxt ";
        private const string Requests = "FriendRequestViewController/requestScroller/Container/RequestRow(Clone)/nameTxt ";
        private const string History = "HistoryTopUIViewController(Clone)/scroller/Container/_baseHistoryCollectionRow(Clone)/";

        // The friend list narrowed to the one friend found by the name, and that friend's chat opened.
        private static string[] OpenChat(string name)
        {
            return new[] { "click btnNotification", "wait 2", "type InputSearch " + name, "wait 1", "click ContactRow(Clone)/btn", "wait 2" };
        }

        // A random match with Finn, accepted and connected, then back Home after the call and the
        // recent players opened from the own profile.
        private static readonly string[] MeetFinnThenHistory =
        {
            "key V", "wait 4", "click acceptBtn", "wait 9", "click backBtn", "wait 2",
            "click _profileButton", "wait 1", "click btnHistory", "wait 1"
        };

        private static string[] Script(params IEnumerable<string>[] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }

        // The screen's list of open popups.
        private static string Popups(string screen)
        {
            return screen.Split('\n').Single(l => l.StartsWith("popups: ")).Trim();
        }

        [Fact]
        public void FriendListShowsTheFriendsAndFindsOneByName()
        {
            ProgramRun run = ProgramRun.StartReturningPlayer(
                "click btnNotification", "wait 2", "screen",
                "type InputSearch ann", "wait 1", "screen",
                "click deleteInputFieldSearchBtn", "wait 1", "screen");

            Assert.Contains("== scene Notification ==", run.Screens[0]);
            Assert.Contains(Rows + "\"Anna\"", run.Screens[0]);
            Assert.Contains(Rows + "\"Ben\"", run.Screens[0]);
            Assert.Contains(Rows + "\"Anna\"", run.Screens[1]);
            Assert.DoesNotContain(Rows + "\"Ben\"", run.Screens[1]);
            Assert.Contains(Rows + "\"Anna\"", run.Screens[2]);
            Assert.Contains(Rows + "\"Ben\"", run.Screens[2]);
        }

        // The search box still holds a name when a friend is accepted: the list reloads with every
        // friend and each row reads the list it was sized from.
        [Fact]
        public void FriendAcceptedWhileSearchingReloadsTheWholeList()
        {
            ProgramRun run = ProgramRun.StartReturningPlayer(
                "click btnNotification", "wait 2", "type InputSearch ann", "wait 1", "click acceptBtn", "wait 1", "screen");

            Assert.DoesNotContain("[Exception]", run.Log);
            Assert.Contains(Rows + "\"Emma\"", run.LastScreen);
            Assert.Contains(Rows + "\"Anna\"", run.LastScreen);
            Assert.Contains(Rows + "\"Ben\"", run.LastScreen);
        }

        // Two messages sent, the chat closed and opened again from its log (oldest first), and one
        // received while it is open.
        [Fact]
        public void ChatSendsKeepsAndReceivesMessages()
        {
            ProgramRun run = ProgramRun.StartReturningPlayer(Script(OpenChat("ann"), new[]
            {
                "click chatBtn", "type chat Hello Anna", "wait 1", "screen",
                "click chatBtn", "type chat Are you there?", "wait 1", "click closeBtn", "wait 3",
                "click ContactRow(Clone)/btn", "wait 2", "screen",
                "push {\"extCode\":\"chat_message\",\"data\":{\"player_id\":\"p_anna\",\"message\":\"See you soon\"}}", "wait 1", "screen"
            }));

            Assert.Contains("ChatFriendViewPopup(Clone)/nameTxt \"Anna\"", run.Screens[0]);
            Assert.Contains("MyChatCellPrefab(Clone)/contentTxt \"Hello Anna\"", run.Screens[0]);
            Assert.Contains("\"eventKey\":\"sendChatMessage\",\"player_id\":\"p_anna\",\"message\":\"Hello Anna\"", run.Log);

            string reopened = run.Screens[1];
            int first = reopened.IndexOf("MyChatCellPrefab(Clone)/contentTxt \"Hello Anna\"", StringComparison.Ordinal);
            int second = reopened.IndexOf("MyChatCellPrefab(Clone)/contentTxt \"Are you there?\"", StringComparison.Ordinal);
            Assert.True(first >= 0 && second > first, reopened);

            Assert.Contains("OthersChatCellPrefab(Clone)/contentTxt \"See you soon\"", run.LastScreen);
            Assert.Equal("popups: ChatFriend", Popups(run.LastScreen));
        }

        [Fact]
        public void FriendRequestAcceptedMakesAFriendAndAPushedOneIsDenied()
        {
            ProgramRun run = ProgramRun.StartReturningPlayer(
                "click btnNotification", "wait 2", "screen",
                "click acceptBtn", "wait 1", "screen",
                "push {\"extCode\":\"friendRequestMessage\",\"data\":{\"senderId\":\"p_chloe\",\"displayName\":\"Chloe\",\"avatarURL\":\"\"}}", "wait 1", "screen",
                "click denyBtn", "wait 1", "screen");

            Assert.Contains(Requests + "\"Emma\"", run.Screens[0]);
            Assert.DoesNotContain(Rows + "\"Emma\"", run.Screens[0]);

            Assert.Contains("\"eventKey\":\"acceptFriendRequest\",\"player_id\":\"p_emma\"", run.Log);
            Assert.Contains(Rows + "\"Emma\"", run.Screens[1]);
            Assert.DoesNotContain(Requests, run.Screens[1]);
            Assert.Contains("desTxt \"Emma has been accepted friend.\"", run.Screens[1]);

            Assert.Contains(Requests + "\"Chloe\"", run.Screens[2]);

            Assert.Contains("\"eventKey\":\"denyFriendrequest\",\"targetId\":\"p_chloe\"", run.Log);
            Assert.DoesNotContain(Requests, run.LastScreen);
            Assert.DoesNotContain(Rows + "\"Chloe\"", run.LastScreen);
        }

        [Fact]
        public void PlayerMetIsInTheHistoryAndGetsARequestAfterItsConfirm()
        {
            ProgramRun run = ProgramRun.StartReturningPlayer(Script(MeetFinnThenHistory, new[]
            {
                "screen", "click btnAddFriend", "wait 1", "screen", "click _okeButton", "wait 2", "screen"
            }));

            Assert.Equal("popups: Profile, HistoryFriendRequest", Popups(run.Screens[0]));
            Assert.Contains(History + "nameTxt \"Finn\"", run.Screens[0]);
            Assert.Contains(History + "btnLike [button]", run.Screens[0]);
            Assert.Contains(History + "btnReport [button]", run.Screens[0]);
            Assert.Contains(History + "btnAddFriend [button]", run.Screens[0]);

            Assert.Contains("_content \"You need 300 coins to send friend request\"", run.Screens[1]);

            Assert.Contains("\"eventKey\":\"friendRequestHistory\",\"player_id\":\"p_finn\"", run.Log);
            Assert.Contains("desTxt \"Has been sent request friend\"", run.LastScreen);
            Assert.Contains(History + "btnAddFriend [button, disabled]", run.LastScreen);
        }

        // With fewer coins than a request costs, the confirm sends nothing: "No" closes it, "OK"
        // opens the shop.
        [Fact]
        public void TooFewCoinsRefuseTheRequestAndOnlyOkOpensTheShop()
        {
            string data = Path.Combine(AppContext.BaseDirectory, "data");
            var settings = new Dictionary<string, string>
            {
                ["GS_REPLY_FILE"] = Path.Combine(data, "returning-player.json") + Path.PathSeparator
                    + Path.Combine(data, "few-coins.json") + Path.PathSeparator
                    + Path.Combine(AppContext.BaseDirectory, "GameSparks", "replies.json")
            };
            ProgramRun run = ProgramRun.Start(ProgramRun.NewDevice(), settings, Script(
                ProgramRun.GrantPermissions, new[] { "click _signUpButton", "wait 3" }, MeetFinnThenHistory, new[]
                {
                    "click btnAddFriend", "wait 1", "screen",
                    "click _noButton", "wait 1", "screen",
                    "click btnAddFriend", "wait 1", "click _okeButton", "wait 1", "screen"
                }));

            Assert.Contains("GenBox/_genText \"100\"", run.Screens[0]);
            Assert.Contains("_content \"You need 300 coins to send friend request\"", run.Screens[0]);
            Assert.Equal("popups: Profile, HistoryFriendRequest", Popups(run.Screens[1]));
            Assert.Equal("popups: Profile, HistoryFriendRequest, Shop", Popups(run.LastScreen));
            Assert.DoesNotContain("\"eventKey\":\"friendRequestHistory\"", run.Log);
        }

        [Fact]
        public void ReportFromAFriendsProfileCardIsSent()
        {
            ProgramRun run = ProgramRun.StartReturningPlayer(Script(OpenChat("ben"), new[]
            {
                "click btnReport", "wait 1", "screen", "click genderTg", "click sendBtn", "wait 2", "screen"
            }));

            Assert.Equal("popups: ChatFriend, Report", Popups(run.Screens[0]));
            Assert.Contains("ReportPopup(Clone)/sexContentTg [toggle on]", run.Screens[0]);
            Assert.Contains("\"eventKey\":\"ReportPlayer\",\"targetId\":\"p_ben\",\"reportContentSex\":1,\"reportGender\":-1", run.Log);
            Assert.Contains("_content \"Your report feedback has been sent! We are taking action.\"", run.LastScreen);
            Assert.Equal("popups: ChatFriend, MessagePopup", Popups(run.LastScreen));
        }
    }
}
