// Job 9: the solo games from the GameCenter popup (FaceDance, FaceDraw, NoseDance), played with the
// face the tracker stand-in sees.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class GamesTests
    {
        // Home → the own profile → its GameCenter popup.
        private static readonly string[] OpenGameCenter = ProgramRun.OpenProfile.Concat(new[] { "click btnGameCenter", "wait 1" }).ToArray();

        private static ProgramRun Play(params string[] commands)
        {
            return ProgramRun.StartReturningPlayer(OpenGameCenter.Concat(commands).ToArray());
        }

        // The text a screen shows at the object whose path ends with the given one.
        private static string Shown(string screen, string path)
        {
            Match m = Regex.Match(screen, Regex.Escape(path) + " \"([^\"]*)\"");
            Assert.True(m.Success, path + " is not on the screen:\n" + screen);
            return m.Groups[1].Value;
        }

        // The rank effects FaceDance showed, in the order of the hits (an effect's second and later
        // copies have "#2", "#3", ... after the name).
        private static List<string> Ranks(string screen)
        {
            return Regex.Matches(screen, @"SFXPool/SFX \w+\(Clone\)(#\d+)?/rank ""(\w+)""").Select(m => m.Groups[2].Value).ToList();
        }

        // FaceDance with the head held up: the up faces are hit, the others rise past and are
        // missed. The beat map opens with three up faces and nothing between them: each hit scores
        // its rank's points times the combo, which grows only while the same rank comes again (the
        // first hit has none). At game over the end panel shows the score reached; close goes Home.
        [Fact]
        public void FaceDanceScoresEachHitByRankAndComboAndEndsOnItsScore()
        {
            ProgramRun run = Play("click btnFaceDance", "wait 1", "screen", "face up", "wait 10.5", "screen", "wait 46.5", "screen",
                "wait 8", "screen", "click _closeButton", "wait 2", "screen");

            Assert.Contains("== scene FaceDance ==", run.Screens[0]);
            Assert.Contains("popups: none", run.Screens[0]);

            var points = new Dictionary<string, float> { ["Perfect"] = 100, ["Excellent"] = 75, ["Great"] = 50, ["Cool"] = 25 };
            List<string> ranks = Ranks(run.Screens[1]);
            Assert.Equal(3, ranks.Count);
            int expected = 0;
            int combo = 0;
            for (int i = 0; i < ranks.Count; i++)
            {
                combo = i > 0 && ranks[i] == ranks[i - 1] ? combo + 1 : 1;
                expected += (int)(points[ranks[i]] * combo * 1.2f);
            }
            Assert.Equal(expected.ToString(), Shown(run.Screens[1], "FacedanceView/userScoreText"));

            int last = int.Parse(Shown(run.Screens[2], "FacedanceView/userScoreText"));
            int hits = Ranks(run.Screens[2]).Count;
            Assert.True(last >= expected && hits >= 3 && hits < 20, "hits: " + hits + ", score: " + last);
            Assert.DoesNotContain("userScoreText", run.Screens[3]);
            Assert.Equal(last.ToString(), Shown(run.Screens[3], "_endGamePanel/_scoreText"));
            Assert.Equal("Hiphop Drift", Shown(run.Screens[3], "_endGamePanel/_musicText"));
            Assert.Contains("== scene Home ==", run.Screens[4]);
        }

        // A device whose language writes decimals with a comma reads the beat map the same way.
        [Fact]
        public void FaceDanceKeepsItsBeatsUnderADecimalCommaLocale()
        {
            Dictionary<string, string> settings = ProgramRun.ReturningPlayer();
            settings["LC_ALL"] = "de_DE.UTF-8";
            ProgramRun run = ProgramRun.StartReturningPlayer(ProgramRun.NewDevice(), settings,
                OpenGameCenter.Concat(new[] { "click btnFaceDance", "wait 1", "face up", "wait 10.5", "screen" }).ToArray());

            Assert.Equal(3, Ranks(run.LastScreen).Count);
        }

        // No face: nothing is hit. In the crazy phase a held pose pays nothing; changing actions
        // fill the bar, whose full mark pays 250; the end panel shows the total; replay starts anew.
        [Fact]
        public void FaceDanceCrazyPhasePaysForChangingActionsOnly()
        {
            var commands = new List<string> { "click btnFaceDance", "wait 42", "face up", "wait 3", "screen" };
            foreach (string pose in new[] { "left", "up", "right", "down", "left", "up", "right", "down" })
            {
                commands.Add("face " + pose);
                commands.Add("wait 0.5");
            }
            commands.AddRange(new[] { "screen", "wait 9", "screen", "wait 12", "screen", "click _replayButton", "wait 3", "screen" });
            ProgramRun run = Play(commands.ToArray());

            Assert.Equal("0", Shown(run.Screens[0], "FacedanceView/userScoreText"));
            Assert.Empty(Ranks(run.Screens[0]));
            Assert.Equal("250", Shown(run.Screens[1], "FacedanceView/userScoreText"));
            string total = Shown(run.Screens[2], "FacedanceView/userScoreText");
            Assert.True(int.Parse(total) >= 250);
            Assert.Equal(total, Shown(run.Screens[3], "_endGamePanel/_scoreText"));

            Assert.Contains("== scene FaceDance ==", run.Screens[4]);
            Assert.DoesNotContain("_endGamePanel", run.Screens[4]);
            Assert.Equal("0", Shown(run.Screens[4], "FacedanceView/userScoreText"));
        }

        // FaceDraw offline: the face detection runs to 100 %, then 15 s of drawing with the tools
        // (colour, pen on the face, eraser on the plane, size, undo, redo), then the drawn face is
        // shown with the end countdown, and Home follows.
        [Fact]
        public void FaceDrawDetectsDrawsAndEndsAtHome()
        {
            ProgramRun run = Play("click btnFaceDraw", "face front", "wait 1", "screen", "wait 6", "screen",
                "click BtnColorRed", "wait 0.5", "click FaceCanvas", "wait 0.5", "click BtnErase", "click BtnSizeLarge", "wait 0.5",
                "click PlaneCanvas", "click BtnUndo", "click BtnRedo", "click BtnPen", "wait 15", "screen", "wait 11", "screen");

            Assert.Contains("== scene FaceDraw ==", run.Screens[0]);
            Assert.Matches(@"^\d+%$", Shown(run.Screens[0], "UIDetect/TextProgress"));
            Assert.DoesNotContain("UIDraw", run.Screens[0]);

            Assert.DoesNotContain("UIDetect", run.Screens[1]);
            Assert.InRange(int.Parse(Shown(run.Screens[1], "UIDraw/TextTime")), 13, 14);
            Assert.Contains("UIDraw/BtnColorRed [button]", run.Screens[1]);

            Assert.DoesNotContain("UIDraw", run.Screens[2]);
            Assert.Matches(@"^End game in\n<size=90>\d+s</size>$", Shown(run.Screens[2], "UIResult/TextTimeShowFace"));
            Assert.Contains("== scene Home ==", run.Screens[3]);
        }

        // NoseDance: the first time the tutorial shows and an open mouth does nothing; after "got
        // it" an open mouth serves, the next one swings the nose; exit goes Home, and the next
        // game starts without the tutorial.
        [Fact]
        public void NoseDanceServesOnAnOpenMouthAfterTheTutorialOnce()
        {
            ProgramRun run = Play(ProgramRun.Script(new[]
            {
                "click btnNoseDance", "wait 1", "face mouth", "wait 1", "face front", "wait 1", "screen",
                "click btnGotIt", "wait 1", "screen", "face mouth", "wait 1", "face front", "wait 1", "screen",
                "face mouth", "wait 1", "face front", "wait 1", "click GameplayUI/btnExit", "wait 2", "screen"
            }, OpenGameCenter, new[] { "click btnNoseDance", "wait 1", "screen" }));

            Assert.Contains("tutorialVideo/btnGotIt [button]", run.Screens[0]);
            Assert.DoesNotContain("GameplayUI", run.Screens[0]);
            Assert.Equal("0", Shown(run.Screens[1], "GameplayUI/currentScoreText"));
            Assert.Equal("Open your mouth to serve", Shown(run.Screens[1], "GameplayUI/tutorialText"));
            Assert.DoesNotContain("tutorialText", run.Screens[2]);
            Assert.Contains("== scene Home ==", run.Screens[3]);
            Assert.DoesNotContain("btnGotIt", run.Screens[4]);
            Assert.Contains("GameplayUI/tutorialText", run.Screens[4]);

            string[] moves = run.Log.Split('\n').Where(l => l.Contains("ServeTheBall") || l.Contains("Swing the Nose")).ToArray();
            Assert.Equal(new[] { "[Log] ServeTheBall", "[Log] Swing the Nose" }, moves);
        }
    }
}
