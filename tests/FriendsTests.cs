// Jobs 4 and 5: the friend list and its search, the chat with a friend, friend requests, a request
// sent from the recent players (and its coin rule), and a report.
using System;
using System.Collections.Generic;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests drive the friend screens with commands and read names through RowTexts scoped to one
    /// scroller. A name counts as a friend only under the contact rows and as a request only under
    /// the request rows. Anna and Ben as friends and Emma as a pending request are in the returning
    /// player's starting state, as the first captures show.
    /// </summary>
    public class FriendsTests
    {
        /// <summary>
        /// Path prefix of a recent-players row. Tests append a child such as nameTxt or
        /// btnAddFriend [button] to match one capture line.
        /// </summary>
        private const string History = "HistoryTopUIViewController(Clone)/scroller/Container/_baseHistoryCollectionRow(Clone)/";

        // The names the friend list shows, and those of the friend requests.
        private static List<string> Friends(string screen)
        {
            return ProgramRun.RowTexts(screen, "ContactViewController/contactScroller/Container/ContactRow(Clone)", "nameTxt");
        }

        private static List<string> Requests(string screen)
        {
            // Same row lookup as Friends but in the request scroller, so Emma counts as a request,
            // not a friend, until accepted.
            return ProgramRun.RowTexts(screen, "FriendRequestViewController/requestScroller/Container/RequestRow(Clone)", "nameTxt");
        }

        // The friend list narrowed to the one friend found by the name, and that friend's chat opened.
        private static string[] OpenChat(string name)
        {
            // Relies on the search leaving a single row, because the click names no index. A
            // lowercase part such as "ann" is enough to match Anna.
            return new[] { "click btnNotification", "wait 2", "type InputSearch " + name, "wait 1", "click ContactRow(Clone)/btn", "wait 2" };
        }

        // A random match with Finn, accepted and connected, then back Home after the call and the
        // recent players opened from the own profile.
        private static readonly string[] MeetFinnThenHistory = ProgramRun.Script(
            new[] { "key V", "wait 4", "click acceptBtn", "wait 9", "click backBtn", "wait 2" },
            ProgramRun.OpenProfile, new[] { "click btnHistory", "wait 1" });

        [Fact]
        public void FriendListShowsTheFriendsAndFindsOneByName()
        {
            ProgramRun run = ProgramRun.StartReturningPlayer(
                "click btnNotification", "wait 2", "screen",
                "type InputSearch ann", "wait 1", "screen",
                "click deleteInputFieldSearchBtn", "wait 1", "screen");

            // The list opens in its own Notification scene, not as a popup.
            Assert.Contains("== scene Notification ==", run.Screens[0]);
            Assert.Contains("Anna", Friends(run.Screens[0]));
            Assert.Contains("Ben", Friends(run.Screens[0]));
            Assert.Contains("Anna", Friends(run.Screens[1]));
            // "ann" filters Ben out, and the delete button then empties the search and brings him
            // back.
            Assert.DoesNotContain("Ben", Friends(run.Screens[1]));
            Assert.Contains("Anna", Friends(run.Screens[2]));
            Assert.Contains("Ben", Friends(run.Screens[2]));
        }

        // The search box still holds a name when a friend is accepted: the list reloads with every
        // friend and each row reads the list it was sized from.
        [Fact]
        public void FriendAcceptedWhileSearchingReloadsTheWholeList()
        {
            // Emma is accepted while "ann" is still typed. The last capture must list all three
            // names and the log must hold no exception.
            ProgramRun run = ProgramRun.StartReturningPlayer(
                "click btnNotification", "wait 2", "type InputSearch ann", "wait 1", "click acceptBtn", "wait 1", "screen");

            Assert.DoesNotContain("[Exception]", run.Log);
            Assert.Contains("Emma", Friends(run.LastScreen));
            Assert.Contains("Anna", Friends(run.LastScreen));
            Assert.Contains("Ben", Friends(run.LastScreen));
        }

        // Two messages sent, the chat closed and opened again from its log (oldest first), and one
        // received while it is open.
        [Fact]
        public void ChatSendsKeepsAndReceivesMessages()
        {
            // Each message is sent by clicking chatBtn and typing into chat. Closing and reopening
            // the same contact row rebuilds the chat from its stored messages before Anna's pushed
            // reply arrives.
            ProgramRun run = ProgramRun.StartReturningPlayer(ProgramRun.Script(OpenChat("ann"), new[]
            {
                "click chatBtn", "type chat Hello Anna", "wait 1", "screen",
                "click chatBtn", "type chat Are you there?", "wait 1", "click closeBtn", "wait 3",
                "click ContactRow(Clone)/btn", "wait 2", "screen",
                "push {\"extCode\":\"chat_message\",\"data\":{\"player_id\":\"p_anna\",\"message\":\"See you soon\"}}", "wait 1", "screen"
            }));

            Assert.Contains("ChatFriendViewPopup(Clone)/nameTxt \"Anna\"", run.Screens[0]);
            Assert.Contains("MyChatCellPrefab(Clone)/contentTxt \"Hello Anna\"", run.Screens[0]);
            // The send goes out as a sendChatMessage event carrying the friend's id and the text.
            Assert.Contains("\"eventKey\":\"sendChatMessage\",\"player_id\":\"p_anna\",\"message\":\"Hello Anna\"", run.Log);

            string reopened = run.Screens[1];
            int first = reopened.IndexOf("MyChatCellPrefab(Clone)/contentTxt \"Hello Anna\"", StringComparison.Ordinal);
            // The second own cell carries the "#2" suffix, and Ordinal IndexOf compares exact
            // characters. The check passes only when Hello Anna sits above Are you there?, and it
            // shows the capture on failure.
            int second = reopened.IndexOf("MyChatCellPrefab(Clone)#2/contentTxt \"Are you there?\"", StringComparison.Ordinal);
            Assert.True(first >= 0 && second > first, reopened);

            Assert.Contains("See you soon", ProgramRun.RowTexts(run.LastScreen, "OthersChatCellPrefab(Clone)", "contentTxt"));
            // Popups returns the capture's popups line. Only ChatFriend means the received message
            // opened nothing else.
            Assert.Equal("popups: ChatFriend", ProgramRun.Popups(run.LastScreen));
        }

        [Fact]
        public void FriendRequestAcceptedMakesAFriendAndAPushedOneIsDenied()
        {
            // Accept the pending request, push a new one from Chloe, then deny it, capturing after
            // each step.
            ProgramRun run = ProgramRun.StartReturningPlayer(
                "click btnNotification", "wait 2", "screen",
                "click acceptBtn", "wait 1", "screen",
                "push {\"extCode\":\"friendRequestMessage\",\"data\":{\"senderId\":\"p_chloe\",\"displayName\":\"Chloe\",\"avatarURL\":\"\"}}", "wait 1", "screen",
                "click denyBtn", "wait 1", "screen");

            Assert.Contains("Emma", Requests(run.Screens[0]));
            Assert.DoesNotContain("Emma", Friends(run.Screens[0]));

            // Accept and deny events use different keys and fields (player_id against targetId),
            // so each is matched as its exact logged text.
            Assert.Contains("\"eventKey\":\"acceptFriendRequest\",\"player_id\":\"p_emma\"", run.Log);
            Assert.Contains("Emma", Friends(run.Screens[1]));
            Assert.Empty(Requests(run.Screens[1]));
            // The accept also shows a toast naming the new friend.
            Assert.Contains("desTxt \"Emma has been accepted friend.\"", run.Screens[1]);

            Assert.Contains("Chloe", Requests(run.Screens[2]));

            Assert.Contains("\"eventKey\":\"denyFriendrequest\",\"targetId\":\"p_chloe\"", run.Log);
            Assert.Empty(Requests(run.LastScreen));
            // A denied request leaves both lists without Chloe.
            Assert.DoesNotContain("Chloe", Friends(run.LastScreen));
        }

        [Fact]
        public void PlayerMetIsInTheHistoryAndGetsARequestAfterItsConfirm()
        {
            // After the call, the recent players list shows Finn. Tapping add asks for
            // confirmation, and OK sends the request.
            ProgramRun run = ProgramRun.StartReturningPlayer(ProgramRun.Script(MeetFinnThenHistory, new[]
            {
                "screen", "click btnAddFriend", "wait 1", "screen", "click _okeButton", "wait 2", "screen"
            }));

            // The history popup stacks on the profile.
            Assert.Equal("popups: Profile, HistoryFriendRequest", ProgramRun.Popups(run.Screens[0]));
            Assert.Contains(History + "nameTxt \"Finn\"", run.Screens[0]);
            Assert.Contains(History + "btnLike [button]", run.Screens[0]);
            Assert.Contains(History + "btnReport [button]", run.Screens[0]);
            Assert.Contains(History + "btnAddFriend [button]", run.Screens[0]);

            // The confirm states the cost, 300 coins, before anything is sent.
            Assert.Contains("_content \"You need 300 coins to send friend request\"", run.Screens[1]);

            Assert.Contains("\"eventKey\":\"friendRequestHistory\",\"player_id\":\"p_finn\"", run.Log);
            Assert.Contains("desTxt \"Has been sent request friend\"", run.LastScreen);
            // The row's add button is disabled after sending, so Finn cannot be asked twice from
            // it.
            Assert.Contains(History + "btnAddFriend [button, disabled]", run.LastScreen);
        }

        // With fewer coins than a request costs, the confirm sends nothing: "No" closes it, "OK"
        // opens the shop.
        [Fact]
        public void TooFewCoinsRefuseTheRequestAndOnlyOkOpensTheShop()
        {
            // With few-coins.json the coin box shows 100, below the 300 a request costs.
            ProgramRun run = ProgramRun.StartReturningPlayerWith("few-coins.json", ProgramRun.Script(MeetFinnThenHistory, new[]
            {
                "click btnAddFriend", "wait 1", "screen",
                "click _noButton", "wait 1", "screen",
                "click btnAddFriend", "wait 1", "click _okeButton", "wait 1", "screen"
            }));

            Assert.Contains("GenBox/_genText \"100\"", run.Screens[0]);
            Assert.Contains("_content \"You need 300 coins to send friend request\"", run.Screens[0]);
            // No closes only the confirm, leaving the two popups under it.
            Assert.Equal("popups: Profile, HistoryFriendRequest", ProgramRun.Popups(run.Screens[1]));
            Assert.Equal("popups: Profile, HistoryFriendRequest, Shop", ProgramRun.Popups(run.LastScreen));
            // Neither answer sends the request event.
            Assert.DoesNotContain("\"eventKey\":\"friendRequestHistory\"", run.Log);
        }

        [Fact]
        public void ReportFromAFriendsProfileCardIsSent()
        {
            // Opens Ben's chat and reports from it: toggle genderTg, then send.
            ProgramRun run = ProgramRun.StartReturningPlayer(ProgramRun.Script(OpenChat("ben"), new[]
            {
                "click btnReport", "wait 1", "screen", "click genderTg", "click sendBtn", "wait 2", "screen"
            }));

            Assert.Equal("popups: ChatFriend, Report", ProgramRun.Popups(run.Screens[0]));
            // The content toggle is already on before anything is tapped.
            Assert.Contains("ReportPopup(Clone)/sexContentTg [toggle on]", run.Screens[0]);
            // The logged payload is matched as one string. Its field order and values, including
            // reportContentSex -1 and reportGender 1 after the genderTg tap, must match exactly.
            Assert.Contains("\"eventKey\":\"ReportPlayer\",\"targetId\":\"p_ben\",\"reportContentSex\":-1,\"reportGender\":1", run.Log);
            Assert.Contains("_content \"Your report feedback has been sent! We are taking action.\"", run.LastScreen);
            // The report popup is gone and a MessagePopup confirmation sits over the chat instead.
            Assert.Equal("popups: ChatFriend, MessagePopup", ProgramRun.Popups(run.LastScreen));
        }
    }
}
