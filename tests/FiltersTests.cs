// Job 10 and 11: face filters on Home, replays of the solo games, toasts, the new-message banner,
// face tracking paused under popups, and analytics events reaching their stand-ins.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test starts the program through ProgramRun with text commands such as "click", "wait",
    /// "screen", "push" and "face", then checks the captures in Screens, the Log and the saved
    /// PlayerPrefs. Each "screen" command adds one capture in order, and the indexes below rely on
    /// that order, with LastScreen being the final capture. Tests that need state to survive a
    /// restart pass the same NewDevice directory to both starts.
    /// </summary>
    public class FiltersTests
    {
        /// <summary>
        /// A "push" command whose JSON is a chat_message from player p_anna. The banner test sends
        /// it three times, so every arrival is identical and only the state of the chat popup
        /// differs.
        /// </summary>
        private const string ChatFromAnna = "push {\"@class\":\".ScriptMessage\",\"extCode\":\"chat_message\",\"data\":{\"player_id\":\"p_anna\",\"message\":\"Hi there\"}}";

        // A saved PlayerPrefs value, as text.
        private static string Pref(string dataDir, string key)
        {
            // The `?.` turns a stored null into null instead of failing on ToString. Replays
            // passes the result straight to JsonDocument.Parse.
            return ProgramRun.Prefs(dataDir)[key]?.ToString();
        }

        [Fact]
        public void FilterIsAppliedSavedRestoredOnTheNextStartThenCleared()
        {
            string device = ProgramRun.NewDevice();
            // First start on a fresh device: open the filter list, capture it, then a single
            // "click useBtn", which, as the Firebase event checked below shows, wears Bunny ears.
            ProgramRun first = ProgramRun.StartReturningPlayer(device, ProgramRun.ReturningPlayer(), "click filterBtn", "wait 1", "screen", "click useBtn", "wait 1");

            // The enabled models, last stored first; the locked one can't be tapped.
            string list = first.LastScreen;
            // Keeps each line holding "/nameTxt " and cuts it from its first quote, so the quotes
            // stay: a row ending in nameTxt "Crown" yields "\"Crown\"". That is why the expected
            // names carry quotes.
            string[] names = list.Split('\n').Where(l => l.Contains("/nameTxt ")).Select(l => l.Substring(l.IndexOf('"'))).ToArray();
            Assert.Equal(new[] { "\"Clear\"", "\"Crown\"", "\"Clown nose\"", "\"Sunglasses\"", "\"Bunny ears\"" }, names);
            // Exactly one of the five rows has a disabled use button, and Pumpkin mask is not
            // listed at all.
            Assert.Single(ProgramRun.Lines(list, "/useBtn [button, disabled]"));
            Assert.DoesNotContain("Pumpkin mask", list);

            Assert.Contains("Firebase event: USE_FILTER filter_name=Bunny ears", first.Log);
            Assert.DoesNotContain("Cannot load resources", first.Log);
            // The worn model is saved under FacePosHead. The test only pins its stored text,
            // "101", which the second start carries over.
            Assert.Equal("101", Pref(device, "FacePosHead"));

            // The saved filter is worn again at the next start, before any tap; the clear button
            // takes it off.
            ProgramRun second = ProgramRun.Start(device, ProgramRun.ReturningPlayer(), "wait 4", "screen", "click filterBtn", "wait 1", "click clearBtn", "wait 1");
            Assert.Contains("== scene Home ==", second.Screens[0]);
            // The restoring start is expected to log this line, while still logging no
            // resource-load failure.
            Assert.Contains("Effect type not found, type: Head", second.Log);
            Assert.DoesNotContain("Cannot load resources", second.Log);
            // Clearing stores the text "empty", so the key is still present and Pref returns that
            // text.
            Assert.Equal("empty", Pref(device, "FacePosHead"));
        }

        [Fact]
        public void EffectsTabHoldsOnlyTheClearEntryAndLeavesTheFaceFilterOn()
        {
            string device = ProgramRun.NewDevice();
            // Wears a model, switches to the effects tab and captures it, taps its only use
            // button, then returns to the models tab for a second capture.
            ProgramRun run = ProgramRun.StartReturningPlayer(device, ProgramRun.ReturningPlayer(),
                "click filterBtn", "wait 1", "click useBtn", "click effectBtn", "wait 1", "screen", "click useBtn", "click modelBtn", "wait 1", "screen");

            Assert.Single(ProgramRun.Lines(run.Screens[0], "/nameTxt \"Clear\""));
            Assert.Single(ProgramRun.Lines(run.Screens[0], "/useBtn [button]"));
            // Enabled plus disabled use buttons must add up to the same five rows the first test
            // lists (four enabled, one locked). So the effect tap neither hid nor added models.
            Assert.Equal(5, ProgramRun.Lines(run.Screens[1], "/useBtn [button]").Count + ProgramRun.Lines(run.Screens[1], "/useBtn [button, disabled]").Count);
            // Still the value from wearing the model: tapping Clear on the effects tab leaves the
            // face filter saved.
            Assert.Equal("101", Pref(device, "FacePosHead"));
        }

        // One NoseDance game: recorded from its start until the player leaves it.
        private static readonly string[] NoseDanceGame =
        {
            "click HomeView/btnGameCenter", "wait 1", "click btnNoseDance", "wait 1", "click GameplayUI/btnExit", "wait 2"
        };

        // The first NoseDance game, its tutorial closed.
        private static readonly string[] FirstNoseDanceGame =
        {
            "click HomeView/btnGameCenter", "wait 1", "click btnNoseDance", "wait 1", "click btnGotIt", "click GameplayUI/btnExit", "wait 2"
        };

        // The profile's replay button: the replays popup.
        private static readonly string[] OpenReplays = ProgramRun.OpenProfile.Concat(new[] { "click btnVideoReplay", "wait 1" }).ToArray();

        /// <summary>
        /// Reads the REPLAY_VIDEO pref as a JSON array. Each element is cloned because elements of
        /// a JsonDocument become unusable once it is disposed at the end of the using block. A
        /// missing pref hands Parse a null and it throws, so this is only called after a game was
        /// recorded.
        /// </summary>
        private static JsonElement[] Replays(string dataDir)
        {
            using (JsonDocument list = JsonDocument.Parse(Pref(dataDir, "REPLAY_VIDEO")))
            {
                return list.RootElement.EnumerateArray().Select(v => v.Clone()).ToArray();
            }
        }

        /// <summary>
        /// Counts lines, not occurrences: a line holding the text twice counts once, so two counted
        /// share lines mean two separate log entries.
        /// </summary>
        private static int Count(string log, string text)
        {
            return log.Split('\n').Count(l => l.Contains(text));
        }

        [Fact]
        public void FinishedGameIsKeptAsAReplayPlayedAndSharedWithItsRewardOnce()
        {
            string device = ProgramRun.NewDevice();
            // One FaceDance game with the face held up, long enough to reach the end panel. Then
            // the share button opens the replay popup, play is pressed, and imgBtnShare is tapped
            // twice.
            ProgramRun run = ProgramRun.StartReturningPlayer(device, ProgramRun.ReturningPlayer(),
                "click HomeView/btnGameCenter", "wait 1", "click btnFaceDance", "face up", "wait 66", "screen",
                "click _shareButton", "wait 1", "screen", "click btnPlay", "wait 1", "screen",
                "click imgBtnShare", "wait 1", "click imgBtnShare", "wait 1");

            Assert.Contains("_endGamePanel/_scoreText", run.Screens[0]);
            Assert.Contains("popups: VideoLocal", run.Screens[1]);
            Assert.Contains("/selectedItemInfo \"Selected item info: index 0\"", run.Screens[1]);
            Assert.Contains("/videoPlay/btnPlay [button]", run.Screens[1]);
            // After btnPlay the same slot shows btnPause, which tells the video started.
            Assert.Contains("/videoPlay/btnPause [button]", run.Screens[2]);

            JsonElement replay = Assert.Single(Replays(device));
            Assert.Equal("Video0.mp4", replay.GetProperty("name").GetString());
            // Type 0 for this FaceDance replay, whereas the NoseDance replays below have type 1.
            // isShare is true after the shares above.
            Assert.Equal(0, replay.GetProperty("type").GetInt32());
            Assert.True(replay.GetProperty("isShare").GetBoolean());
            Assert.True(File.Exists(Path.Combine(device, "Video0.mp4")));

            // Each share opens the share sheet and is counted; only the first asks for the reward.
            Assert.Equal(2, Count(run.Log, "NativeShare: shared \"#FaceDance\" text \"#FaceDance\" files [" + Path.Combine(device, "Video0.mp4") + "]"));
            Assert.Equal(1, Count(run.Log, "\"eventKey\":\"getVideoShareReward\""));
            Assert.Equal(2, Count(run.Log, "Firebase event: SHARE_VIDEO"));
        }

        [Fact]
        public void ReplaysKeepTheirGameNewestFirstAndAtMostFive()
        {
            string device = ProgramRun.NewDevice();
            var commands = new List<string>(FirstNoseDanceGame);
            for (int i = 0; i < 5; i++)
            {
                commands.AddRange(NoseDanceGame);
            }
            commands.AddRange(OpenReplays);
            commands.AddRange(new[] { "click nextCellButton", "wait 1", "screen" });
            ProgramRun run = ProgramRun.StartReturningPlayer(device, ProgramRun.ReturningPlayer(), commands.ToArray());

            // The sixth takes the oldest one's file.
            JsonElement[] replays = Replays(device);
            // The ids run 5 down to 1, newest first. The newest reuses Video0.mp4, while each
            // other entry keeps the file number equal to its id, for example id 4 with Video4.mp4.
            Assert.Equal(new[] { "Video0.mp4", "Video4.mp4", "Video3.mp4", "Video2.mp4", "Video1.mp4" }, replays.Select(r => r.GetProperty("name").GetString()));
            Assert.Equal(new[] { "5", "4", "3", "2", "1" }, replays.Select(r => r.GetProperty("id").GetString()));
            Assert.All(replays, r => Assert.Equal(1, r.GetProperty("type").GetInt32()));
            // Five files on disk, so the reused name overwrote the old file instead of adding a
            // sixth.
            Assert.Equal(5, Directory.GetFiles(device, "*.mp4").Length);
            // nextCellButton moved the selection from index 0 to index 1.
            Assert.Contains("/selectedItemInfo \"Selected item info: index 1\"", run.LastScreen);
        }

        [Fact]
        public void RefusedShareRewardIsAskedForAgainOnTheNextShare()
        {
            string device = ProgramRun.NewDevice();
            // Settings come from share-reward-refused.json. Two shares here give two reward
            // requests and the replay stays unshared, unlike the single request in the
            // finished-game test.
            ProgramRun run = ProgramRun.StartReturningPlayer(device, ProgramRun.ReturningPlayer("share-reward-refused.json"),
                ProgramRun.Script(FirstNoseDanceGame, OpenReplays, new[] { "click imgBtnShare", "wait 1", "click imgBtnShare", "wait 1" }));

            Assert.Equal(2, Count(run.Log, "\"eventKey\":\"getVideoShareReward\""));
            Assert.False(Assert.Single(Replays(device)).GetProperty("isShare").GetBoolean());
        }

        [Fact]
        public void NoReplayYetShowsAToastAndAPopupPausesFaceTracking()
        {
            // No device argument: a fresh run with no recorded game, so the replay button finds
            // nothing to show.
            ProgramRun run = ProgramRun.StartReturningPlayer(ProgramRun.Script(OpenReplays, new[] { "screen", "wait 3", "screen", "click BtnClose", "wait 1" }));

            Assert.Contains("/desTxt \"No video to show\"", run.Screens[0]);
            Assert.DoesNotContain("VideoLocal", run.Screens[0]);
            // Three seconds later the toast is gone.
            Assert.DoesNotContain("No video to show", run.Screens[1]);

            // Tracking stops while the profile popup is open and comes back once it is closed.
            List<string> tracking = run.Log.Substring(run.Log.LastIndexOf("[Log] Home")).Split('\n').Where(l => l.Contains("FaceCore")).ToList();
            // The last two such lines must be off then on. With fewer than two lines, Skip gets a
            // negative count and keeps everything, so the comparison fails.
            Assert.Equal(new[] { "[Log] Turn Off FaceCore", "[Log] Turn On FaceCore" }, tracking.Skip(tracking.Count - 2));
        }

        [Fact]
        public void NewMessageShowsABannerThatOpensTheChatUnlessTheChatIsOpen()
        {
            // Three identical messages: the first with no chat open (banner, then none 4 seconds
            // later), the second opened through the banner's _openChatButton, and the third
            // arriving while that chat is open.
            ProgramRun run = ProgramRun.StartReturningPlayer(
                ChatFromAnna, "wait 1", "screen", "wait 4", "screen",
                ChatFromAnna, "wait 1", "click _openChatButton", "wait 1", "screen",
                ChatFromAnna, "wait 1", "screen");

            // The banner shows the name for p_anna and a count of one.
            Assert.Contains("/_nameText \"Anna\"", run.Screens[0]);
            Assert.Contains("/_countMessageText \"1 new message.\"", run.Screens[0]);
            Assert.DoesNotContain("_nameText", run.Screens[1]);

            Assert.Contains("popups: ChatFriend", run.Screens[2]);
            Assert.DoesNotContain("_nameText", run.Screens[2]);
            // No banner appears for the third message while ChatFriend is open.
            Assert.DoesNotContain("_nameText", run.Screens[3]);
        }

        [Fact]
        public void FunnelEventsAreLoggedOnTheFirstLaunchOnly()
        {
            // A fresh device, so this start is its first launch, and the funnel event reaches both
            // Answers and Firebase.
            string device = ProgramRun.NewDevice();
            ProgramRun first = ProgramRun.StartReturningPlayer(device, ProgramRun.ReturningPlayer());
            Assert.Contains("Answers event: FUNNEL_SIGN_UP_COMPLETED", first.Log);
            Assert.Contains("Firebase event: FUNNEL_SIGN_UP_COMPLETED", first.Log);

            ProgramRun second = ProgramRun.Start(device, ProgramRun.ReturningPlayer(), "wait 4", "click filterBtn", "wait 1", "click useBtn", "wait 1");
            // On the same device no FUNNEL_ event of any kind is logged, while Answers still gets
            // USE_FILTER, so analytics still run but the funnel is skipped.
            Assert.DoesNotContain("FUNNEL_", second.Log);
            Assert.Contains("Answers event: USE_FILTER", second.Log);
        }
    }
}
