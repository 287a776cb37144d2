// Job 7: the random video match, the video chat, friend calls and the games played from a call.
// Home's V key opens the call screen, which, with no partner yet, goes on to the match search.
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives the program through scripted steps and checks the screens and log it produces for
    /// random matches, video calls, friend calls and the games started from a call. Each test
    /// starts a returning player, sometimes with a named setup file, and runs a list of steps: key
    /// presses, clicks, waits in seconds, server messages pushed as JSON, face states, typed text
    /// and screen captures. The shared step arrays bring the player to a found match, an accepted
    /// stranger call, the friend list or an accepted friend's call, and tests append their own
    /// steps after them. Assertions read the captured screens in capture order, count server
    /// requests by event name and search the log for sent payloads and room events.
    /// </summary>
    public class VideoTests
    {
        /// <summary>
        /// Four seconds after the V key is enough for the search to report a match, so the accept
        /// button is on screen when the next step runs.
        /// </summary>
        private static readonly string[] FindMatch = { "key V", "wait 4" };
        /// <summary>
        /// Extends FindMatch by accepting and waiting four more seconds for the video room to
        /// connect; the stranger call tests start from here, with the call's time limit already
        /// running.
        /// </summary>
        private static readonly string[] MatchedCall = { "key V", "wait 4", "click acceptBtn", "wait 4" };
        /// <summary>
        /// Opens the friend list from Home; the friend call test picks a contact row from it.
        /// </summary>
        private static readonly string[] FriendList = { "click btnNotification", "wait 2" };
        /// <summary>
        /// A server push that makes a friend ring the player; it uses a limit value of 0, and the
        /// friend calls it starts show no countdown.
        /// </summary>
        private const string AnnaCalls = "push {\"extCode\":\"video_call_msg\",\"data\":{\"id\":\"p_anna\",\"displayName\":\"Anna\",\"avatarURL\":\"\",\"country\":\"US\",\"like\":40,\"isLimit\":0}}";

        /// <summary>
        /// Checks the match screen before accepting, the search and accept requests sent to the
        /// server, and the call screen once the room connects.
        /// </summary>
        [Fact]
        public void MatchFoundIsAcceptedAndTheCallConnects()
        {
            // The screen step before the click captures the match offer; the one after the
            // four-second wait captures the connected call.
            ProgramRun run = ProgramRun.StartReturningPlayer(ProgramRun.Script(FindMatch, new[] { "screen", "click acceptBtn", "wait 4", "screen" }));

            Assert.Contains("== scene FindMatch ==", run.Screens[0]);
            Assert.Contains("opponentObj/opponentNameTxt \"Finn\"", run.Screens[0]);
            Assert.Contains("acceptBtn [button]", run.Screens[0]);
            // A prefix match: the reply timer only has to start with 1, so any value from 10 to 19
            // passes at that moment.
            Assert.Contains("currentTimeTxt \"1", run.Screens[0]);
            // The search request carries the player's gender filter, region 0 and the face
            // setting, which is 1 before any call has changed it.
            Assert.Contains("\"eventKey\":\"findQuickMatch\",\"genderToFind\":10,\"region\":0,\"faceSetting\":1", run.Log);
            Assert.Contains("\"eventKey\":\"acceptMatchingRequest\",\"target_id\":\"p_finn\"", run.Log);
            Assert.Contains("Twilio: connected to room room-1", run.Log);
            Assert.Contains("== scene VideoConnect ==", run.LastScreen);
            Assert.Contains("CallVideoQuickView/nameTxt \"Finn\"", run.LastScreen);
            // Also a prefix: after four seconds of call the countdown reads fifty-something, which
            // fits a one-minute limit for strangers.
            Assert.Contains("_limitCountDownText \"Time left: 5", run.LastScreen);
            Assert.DoesNotContain("[Exception]", run.Log);
        }

        // Each way a found match ends without a call tells the server and searches again; a search
        // that found nobody in the country goes on worldwide; back leaves for Home.
        [Fact]
        public void DeclineTimeoutAndPartnerLeavingSearchAgainAndBackLeaves()
        {
            // Trace: the decline starts search two, the 17.5 s wait lets a new match time out and
            // starts search three, the pushed disconnect starts search four, and the not-found
            // message with SameCountry starts search five with region 2.
            ProgramRun run = ProgramRun.StartReturningPlayer(ProgramRun.Script(FindMatch, new[]
            {
                "click decLineBtn", "wait 1", "screen",
                "wait 17.5", "screen", "wait 3",
                "push {\"extCode\":\"disconnect_twilio_msg\",\"data\":{}}",
                "push {\"extCode\":\"msg_match_not_found\",\"data\":{\"code\":\"SameCountry\"}}", "wait 3",
                "click backHomeBtn", "wait 1", "screen"
            }));

            // The captured screen after the decline is still the search with no partner name
            // shown.
            Assert.DoesNotContain("opponentNameTxt", run.Screens[0]);
            Assert.DoesNotContain("acceptBtn", run.Screens[0]);
            // Captured after the fifteen-second timeout, so the accept button of the second match
            // is gone again.
            Assert.DoesNotContain("acceptBtn", run.Screens[1]);
            // Declined, timed out after 15 s, left by the partner, then back: four disconnects.
            Assert.Equal(4, run.Requests("sendDisconnect").Length);
            // Five searches and exactly one with region 2 show that only the not-found message
            // widens the search; the others repeat the first region.
            string[] searches = run.Requests("findQuickMatch");
            Assert.Equal(5, searches.Length);
            Assert.Single(searches, s => s.Contains("\"region\":2"));
            Assert.Contains("== scene Home ==", run.LastScreen);
        }

        // The face setting a search sends is the blur switch saved from a call.
        [Fact]
        public void SearchSendsTheSavedBlurSwitch()
        {
            // Turns the blur switch during a call, then the partner's disconnect returns the
            // player to the search, which sends the new face setting.
            ProgramRun run = ProgramRun.StartReturningPlayer(ProgramRun.Script(MatchedCall, new[]
            {
                "click switchBlurBtn/_button", "wait 1", "push {\"extCode\":\"disconnect_twilio_msg\",\"data\":{}}", "wait 2", "screen"
            }));

            Assert.Contains("== scene FindMatch ==", run.LastScreen);
            string[] searches = run.Requests("findQuickMatch");
            // The first search predates the switch and sends 1; the last one, made after it, sends
            // 0.
            Assert.Contains("\"faceSetting\":1", searches[0]);
            Assert.Contains("\"faceSetting\":0", searches.Last());
        }

        [Fact]
        public void CallSendsLikeGiftChatSnowballAndVimojiAndReceivesThem()
        {
            // Script here takes three step arrays, with a face step before the match; the gifts
            // screen is captured 2.2 s after sending, the chat screen three seconds after typing.
            ProgramRun run = ProgramRun.StartReturningPlayer(ProgramRun.Script(new[] { "face front" }, MatchedCall, new[]
            {
                "click likeBtn", "wait 1",
                "click snowBallBtn", "wait 2",
                "click emojiBtn", "click emoji0/content/useBtn", "wait 1",
                "click openGiftBtn", "click GiftItem(Clone)#4/getBtn", "click sendGiftBtn", "wait 2.2", "screen",
                "click chatButton", "type keyboard Hello", "wait 3", "screen"
            }));

            string gifts = run.Screens[0];
            // After a like the counter shows 19 and the like button turns disabled, so a second
            // like cannot be sent from that call.
            Assert.Contains("likeFriendTxt \"19\"", gifts);
            Assert.Contains("likeBtn [button, disabled]", gifts);
            Assert.Contains("\"extCode\":\"msg_like_player\"", run.Log);
            // The snowball goes out as item 1 for the partner, both as a request and as a message
            // to the partner.
            Assert.Contains("\"eventKey\":\"SendItem\",\"target_player_id\":\"p_finn\",\"item_id\":1", run.Log);
            Assert.Contains("\"extCode\":\"send_item_msg\",\"data\":{\"player_id\":\"p_finn\",\"item_id\":1}", run.Log);
            Assert.Contains("USE_VIMOJI vimoji=mat_cuoi", run.Log);
            // The chosen gift's price, then the notice of the gift sent and of the one received.
            Assert.Contains("valueCoin \"100\"", gifts);
            Assert.Contains("\"eventKey\":\"SendGift\",\"gift_id\":\"4\",\"target_id\":\"p_finn\"", run.Log);
            // Counting rows rather than checking one lets the test tell the sent notice from the
            // received one: both are Diamond, so exactly two rows must carry that name.
            Assert.Equal(2, ProgramRun.RowTexts(gifts, "SendGiftView(Clone)", "nameGift").Count(n => n == "Diamond"));
            Assert.Contains("MyChatRow(Clone)/contentTxt \"Hello\"", run.LastScreen);
            Assert.Contains("OthersChatRow(Clone)/contentTxt \"Hello\"", run.LastScreen);
            // The exception check covers only the log after the match was accepted; if that event
            // is missing, IndexOf returns -1 and Substring throws, which fails the test.
            Assert.DoesNotContain("[Exception]", run.Log.Substring(run.Log.IndexOf("acceptMatchingRequest", StringComparison.Ordinal)));
        }

        // A gift is checked against the coins before it is sent, and needs a choice.
        [Fact]
        public void GiftNeedsAChoiceAndEnoughCoins()
        {
            // The setup file gives a player with too few coins; the send button is pressed first
            // with nothing chosen, then with the first gift row chosen.
            ProgramRun run = ProgramRun.StartReturningPlayerWith("video-poor-player.json", ProgramRun.Script(MatchedCall, new[]
            {
                "click openGiftBtn", "click sendGiftBtn", "wait 0.5", "screen",
                "click GiftItem(Clone)/getBtn", "click sendGiftBtn", "wait 0.5", "screen"
            }));

            // The choice check comes first: with no gift picked the player sees the selection
            // notice, not the coin notice.
            Assert.Contains("\"Select a gift to send\"", run.Screens[0]);
            Assert.Contains("\"Not enough gold to send gift\"", run.LastScreen);
            // Neither attempt sends a request, so both checks stop the gift before the server is
            // called.
            Assert.Empty(run.Requests("SendGift"));
        }

        // The translate switch shows the partner's lines in the player's language.
        [Fact]
        public void TranslateSwitchShowsTheChatTranslated()
        {
            // The typed line is echoed back as the partner's, so the translate switch has a
            // partner line to work on.
            ProgramRun run = ProgramRun.StartReturningPlayer(ProgramRun.Script(MatchedCall, new[]
            {
                "click chatButton", "type keyboard Hello", "wait 3", "click _translateButton", "wait 1", "screen"
            }));

            // The partner's row is rewritten to the translated text, and the request sent asks for
            // the typed text with target VN.
            Assert.Contains("OthersChatRow(Clone)/contentTxt \"Xin chào\"", run.LastScreen);
            Assert.Contains("\"eventKey\":\"TranslateText\",\"query\":\"Hello\",\"target\":\"VN\"", run.Log);
        }

        [Fact]
        public void StrangersCallEndsAtItsTimeLimit()
        {
            // The first capture is 34 s into the call, counting the four seconds of MatchedCall;
            // the second is past the minute.
            ProgramRun run = ProgramRun.StartReturningPlayer(ProgramRun.Script(MatchedCall, new[] { "wait 30", "screen", "wait 30", "screen" }));

            // A prefix check: twenty-something seconds are left after about 34 s, which again fits
            // a sixty-second limit.
            Assert.Contains("_limitCountDownText \"Time left: 2", run.Screens[0]);
            Assert.Contains("== scene Notification ==", run.LastScreen);
            Assert.Contains("Twilio: left room room-1", run.Log);
            // The limit ends the call once, leaves the room and sends one disconnect, then goes to
            // the Notification scene rather than back to the search.
            Assert.Single(run.Requests("sendDisconnect"));
            // Kept alive every 5 s through the minute.
            Assert.True(run.Requests("sendHeartBeat").Length >= 12);
        }

        // A friend request the partner accepts during the call lifts the time limit.
        [Fact]
        public void PartnerBecomingAFriendLiftsTheTimeLimit()
        {
            // The added friend's acceptance is expected within four seconds; the later
            // sixty-second wait runs past the point where a stranger call would have ended.
            ProgramRun run = ProgramRun.StartReturningPlayer(ProgramRun.Script(MatchedCall, new[] { "click addFriendBtn", "wait 4", "screen", "wait 60", "screen" }));

            Assert.Contains("\"eventKey\":\"friendRequestInMatch\",\"player_id\":\"p_finn\"", run.Log);
            // Both the add button and the countdown are gone once the partner is a friend.
            Assert.DoesNotContain("addFriendBtn", run.Screens[0]);
            Assert.DoesNotContain("_limitCountDownText", run.Screens[0]);
            Assert.Contains("== scene VideoConnect ==", run.LastScreen);
        }

        // The overlay covers a partner who does not face the camera; "start anyway" lifts it.
        [Fact]
        public void BlurCoversThePartnerWithoutAFace()
        {
            // MatchedCall has no face step, so the first capture shows the overlay; face front
            // removes it, face none brings it back, and the OK button removes it again.
            ProgramRun run = ProgramRun.StartReturningPlayer(ProgramRun.Script(MatchedCall, new[]
            {
                "screen", "face front", "wait 3", "screen", "face none", "wait 3", "screen", "click oKbtn", "wait 1", "screen"
            }));

            // The overlay text names the partner and offers to start anyway.
            Assert.Contains("_blur/desBlurTxt \"Waiting for Finn to face the camera, Start anyway?\"", run.Screens[0]);
            Assert.DoesNotContain("_blur/", run.Screens[1]);
            // When the face is lost again the overlay comes back with its OK button.
            Assert.Contains("_blur/oKbtn [button]", run.Screens[2]);
            Assert.DoesNotContain("_blur/", run.Screens[3]);
        }

        // A stranger who leaves sends the player back to the search; a friend, back Home.
        [Fact]
        public void PartnerLeavingEndsTheCall()
        {
            // The same push stands for a stranger leaving and, later, for a friend leaving.
            const string left = "push {\"extCode\":\"disconnect_twilio_msg\",\"data\":{}}";
            // The stranger's leaving is captured first; back goes Home, a friend rings and is
            // accepted, then leaves; V is pressed last to check which screen a new call opens.
            ProgramRun run = ProgramRun.StartReturningPlayer(ProgramRun.Script(MatchedCall, new[]
            {
                left, "wait 1", "screen", "click backHomeBtn", "wait 1", AnnaCalls, "wait 1", "click acceptCallVideoBtn", "wait 2", left, "wait 1", "screen",
                "key V", "wait 1", "screen"
            }));

            // After the stranger leaves, the player is in the search with a notice saying so.
            Assert.Contains("== scene FindMatch ==", run.Screens[0]);
            Assert.Contains("\"Opponent has left the conversation\"", run.Screens[0]);
            // After the friend leaves, the same notice shows, but on Home.
            Assert.Contains("== scene Home ==", run.Screens[1]);
            Assert.Contains("\"Opponent has left the conversation\"", run.Screens[1]);
            // The next call starts with a search, not with the last partner.
            Assert.Contains("== scene FindMatch ==", run.LastScreen);
        }

        /// <summary>
        /// Reporting sends the report for the partner, disconnects once and returns to the search.
        /// </summary>
        [Fact]
        public void ReportingThePartnerEndsTheCall()
        {
            ProgramRun run = ProgramRun.StartReturningPlayer(ProgramRun.Script(MatchedCall, new[]
            {
                "click reportBtn", "wait 1", "click sendBtn", "wait 1", "click _okeButton", "wait 1", "screen"
            }));

            Assert.Contains("\"eventKey\":\"ReportPlayer\",\"targetId\":\"p_finn\"", run.Log);
            // Exactly one disconnect: the report ends the call without a second one after it.
            Assert.Single(run.Requests("sendDisconnect"));
            Assert.Contains("== scene FindMatch ==", run.LastScreen);
        }

        // A call to a friend who does not answer ends after 20 s; a friend's call is answered.
        [Fact]
        public void FriendCallUnansweredThenACallAnswered()
        {
            // The row suffixed #2 opens the friend whose call is made; the closeBtn click closes
            // the no-answer notice before the friend's call is pushed.
            ProgramRun run = ProgramRun.StartReturningPlayer(ProgramRun.Script(FriendList, new[]
            {
                "click ContactRow(Clone)#2/btn", "wait 2", "click callVideoBtn", "wait 1", "screen",
                "wait 20", "screen", "click closeBtn", "wait 1",
                AnnaCalls, "wait 1", "screen", "click acceptCallVideoBtn", "wait 2", "screen",
                "wait 4", "click backBtn", "wait 1", "screen"
            }));

            Assert.Contains("CallVideoPopup(Clone)/nameTxt \"Ben\"", run.Screens[0]);
            // A call to a friend is sent with is_limit 0.
            Assert.Contains("\"eventKey\":\"videoCallPlayer\",\"targetId\":\"p_ben\",\"is_limit\":0", run.Log);
            // After twenty unanswered seconds the player is told the friend did not answer.
            Assert.Contains("\"Your friend no answer.\"", run.Screens[1]);
            // Popups reads the popup list from the capture; the outgoing call popup must be closed
            // by then.
            Assert.DoesNotContain("CallVideo", ProgramRun.Popups(run.Screens[1]));
            // The unanswered call is reported to the server as a denial for that friend.
            Assert.Contains("\"eventKey\":\"onDenyVideoCall\",\"targetId\":\"p_ben\"", run.Log);
            Assert.Contains("CallVideoPopup(Clone)/nameTxt \"Anna\"", run.Screens[2]);
            Assert.Contains("acceptCallVideoBtn [button]", run.Screens[2]);
            Assert.Contains("\"eventKey\":\"onAcceptVideoCall\",\"targetId\":\"p_anna\"", run.Log);
            Assert.Contains("Twilio: connected to room room-3", run.Log);
            Assert.Contains("== scene VideoConnect ==", run.Screens[3]);
            Assert.Contains("CallVideoQuickView/nameTxt \"Anna\"", run.Screens[3]);
            // A friend's call shows no countdown, unlike a stranger's call.
            Assert.DoesNotContain("_limitCountDownText", run.Screens[3]);
            // The ringing popup is closed once the call is accepted.
            Assert.Contains("popups: none", run.Screens[3]);
            // Back leaves the call for Home.
            Assert.Contains("Twilio: left room room-3", run.Log);
            Assert.Contains("\"eventKey\":\"sendDisconnect\",\"targetId\":\"p_anna\"", run.Log);
            Assert.Contains("== scene Home ==", run.LastScreen);
        }

        // A call the player accepted stays accepted while the room is set up, past the ring time.
        [Fact]
        public void AcceptedCallIsNotDeclinedByTheRingTimeout()
        {
            // The setup file holds back the room so that 22 s pass after accepting, more than the
            // 20 s ring time; the room details are then pushed by hand.
            ProgramRun run = ProgramRun.StartReturningPlayerWith("video-slow-call-room.json",
                AnnaCalls, "wait 1", "click acceptCallVideoBtn", "wait 22",
                "push {\"extCode\":\"msg_video_call\",\"data\":{\"VideoRoomInfo\":{\"videoRoomToken\":\"t\",\"videoRoomName\":\"room-9\"}}}", "wait 1", "screen");

            // No denial is sent, so accepting must stop the ring timeout.
            Assert.Empty(run.Requests("onDenyVideoCall"));
            Assert.Contains("== scene VideoConnect ==", run.LastScreen);
            Assert.Contains("CallVideoQuickView/nameTxt \"Anna\"", run.LastScreen);
        }

        // The player declines one call; the caller gives up on the next; the third rings out and
        // is declined.
        [Fact]
        public void DeclinedCancelledAndUnansweredCallsCloseTheRing()
        {
            // Three rings in a row: declined with the end button, cancelled by the caller's deny
            // message, and left for 23 s with no answer.
            ProgramRun run = ProgramRun.StartReturningPlayer(
                AnnaCalls, "wait 1", "click endCallVideoBtn", "wait 1", "screen",
                AnnaCalls, "wait 1", "push {\"extCode\":\"deny_video_call_msg\",\"data\":{\"id\":\"p_anna\",\"displayName\":\"Anna\",\"avatarURL\":\"\"}}", "wait 1", "screen",
                AnnaCalls, "wait 23", "screen");

            // Declining closes the ringing popup at once.
            Assert.Contains("popups: none", run.Screens[0]);
            Assert.Contains("\"Anna has been deny the phone call.\"", run.Screens[1]);
            Assert.Contains("popups: none", run.Screens[1]);
            Assert.Contains("== scene Home ==", run.Screens[1]);
            // Two denials: the player's decline and the ring-out; the caller's own cancel sends
            // none.
            Assert.Equal(2, run.Requests("onDenyVideoCall").Length);
            Assert.Contains("popups: none", run.LastScreen);
        }

        /// <summary>
        /// An accepted call from a friend, with two seconds to connect; the game tests start from
        /// here, with no time limit to end the call.
        /// </summary>
        private static readonly string[] AnnasCall = { AnnaCalls, "wait 1", "click acceptCallVideoBtn", "wait 2" };

        [Fact]
        public void InviteAcceptedPlaysTheOnlineDanceAndReturnsToTheCall()
        {
            // The invite button is captured after one second, the game scene after three more, and
            // the call again after 70 s with a smiling face.
            ProgramRun run = ProgramRun.StartReturningPlayer(ProgramRun.Script(AnnasCall, new[]
            {
                "click showGameFDanceBtn", "click inviteGameFDanceBtn", "wait 1", "screen",
                "wait 3", "screen", "face front smile", "wait 70", "screen"
            }));

            // The invite button hides once the invite is sent, so it cannot be sent twice.
            Assert.DoesNotContain("inviteGameFDanceBtn", run.Screens[0]);
            // The dance is requested as game index 0.
            Assert.Contains("\"eventKey\":\"SendRequestGame\",\"game_index\":0,\"target_id\":\"p_anna\"", run.Log);
            Assert.Contains("== scene FaceDance ==", run.Screens[1]);
            Assert.Contains("nameSongTxt \"Hiphop Drift\"", run.Screens[1]);
            Assert.Contains("GameSparks RT: connecting to rt.gamesparks.stand-in:5000", run.Log);
            // The game's start and end are both received over the game connection before the
            // player returns to the call.
            Assert.Contains("facedance recv start game", run.Log);
            Assert.Contains("facedance recv end game", run.Log);
            Assert.Contains("== scene VideoConnect ==", run.LastScreen);
            Assert.Contains("CallVideoQuickView/nameTxt \"Anna\"", run.LastScreen);
        }

        [Fact]
        public void DrawInviteAcceptedPlaysTheOnlineDrawAndReturnsToTheCall()
        {
            // Four seconds after the invite the drawing game is on screen; the forty-second wait
            // with a face lets it end.
            ProgramRun run = ProgramRun.StartReturningPlayer(ProgramRun.Script(AnnasCall, new[]
            {
                "click showGameFDrawBtn", "click inviteGameFDrawBtn", "wait 4", "screen", "face front", "wait 40", "screen"
            }));

            // The drawing game is requested as game index 2.
            Assert.Contains("\"eventKey\":\"SendRequestGame\",\"game_index\":2,\"target_id\":\"p_anna\"", run.Log);
            Assert.Contains("== scene FaceDraw ==", run.Screens[0]);
            Assert.Contains("GameSparks RT: connecting to rt.gamesparks.stand-in:5000", run.Log);
            // The drawing is sent to the partner before the player returns to the call.
            Assert.Contains("\"eventKey\":\"sendFaceDrawData\",\"targetId\":\"p_anna\"", run.Log);
            Assert.Contains("== scene VideoConnect ==", run.LastScreen);
            Assert.Contains("CallVideoQuickView/nameTxt \"Anna\"", run.LastScreen);
        }

        // The server refuses the drawing: the player is told and taken back to the call.
        [Fact]
        public void DrawRefusedByTheServerReturnsToTheCall()
        {
            // The setup file makes the drawing request fail; twenty seconds is enough to reach the
            // send and its answer.
            ProgramRun run = ProgramRun.StartReturningPlayerWith("draw-send-fails.json", ProgramRun.Script(AnnasCall, new[]
            {
                "click showGameFDrawBtn", "click inviteGameFDrawBtn", "wait 4", "face front", "wait 20", "screen"
            }));

            Assert.Contains("\"eventKey\":\"sendFaceDrawData\",\"targetId\":\"p_anna\"", run.Log);
            Assert.Contains("== scene VideoConnect ==", run.LastScreen);
            // The failure is shown as a notice on the call screen after returning.
            Assert.Contains("desTxt \"Could not send your drawing\"", run.LastScreen);
        }

        // An invite received is answered with its game's index; a declined invite of the player's
        // is reset; a partner who leaves during the game ends it.
        [Fact]
        public void InvitesAreAnsweredByGameAndALeavingPartnerEndsTheGame()
        {
            // Steps in order: an invite for index 2 is pushed and denied, the player invites to
            // index 0, that invite is declined by a pushed response, an index 0 invite is pushed
            // and accepted, then the partner leaves mid-game.
            ProgramRun run = ProgramRun.StartReturningPlayerWith("video-invite-unanswered.json", ProgramRun.Script(AnnasCall, new[]
            {
                "push {\"extCode\":\"msg_game_invite\",\"data\":{\"gameIndex\":2}}", "wait 1", "screen",
                "click denyGameFDrawBtn", "wait 1",
                "click showGameFDanceBtn", "click inviteGameFDanceBtn", "wait 1", "screen",
                "push {\"extCode\":\"msg_game_response\",\"data\":{\"game_index\":0,\"is_accept\":0}}", "wait 1", "screen",
                "push {\"extCode\":\"msg_game_invite\",\"data\":{\"gameIndex\":0}}", "wait 1", "click acceptGameFDanceBtn", "wait 2", "screen",
                "push {\"extCode\":\"disconnect_twilio_msg\",\"data\":{}}", "wait 1", "screen"
            }));

            // A pushed invite for index 2 shows its accept and deny buttons in the drawing rect.
            Assert.Contains("FDrawRect/acceptGameFDrawBtn [button]", run.Screens[0]);
            Assert.Contains("FDrawRect/denyGameFDrawBtn [button]", run.Screens[0]);
            // The denial answers with the invite's own index 2 and is_accept 0.
            Assert.Contains("\"eventKey\":\"ResponseInviteGame\",\"game_index\":2,\"target_id\":\"p_anna\",\"is_accept\":0", run.Log);
            // While the player's own invite waits, its button stays hidden.
            Assert.DoesNotContain("inviteGameFDanceBtn", run.Screens[1]);
            // After the decline the player is told and the invite button is back, so the invite
            // can be sent again.
            Assert.Contains("\"Friend decline the invitation play game.\"", run.Screens[2]);
            Assert.Contains("FDanceRect/inviteGameFDanceBtn [button]", run.Screens[2]);
            // Accepting answers with index 0 and is_accept 1, and the dance starts.
            Assert.Contains("\"eventKey\":\"ResponseInviteGame\",\"game_index\":0,\"target_id\":\"p_anna\",\"is_accept\":1", run.Log);
            Assert.Contains("== scene FaceDance ==", run.Screens[3]);
            // The partner leaving mid-game ends the game and leads to the search scene.
            Assert.Contains("== scene FindMatch ==", run.LastScreen);
        }
    }
}
