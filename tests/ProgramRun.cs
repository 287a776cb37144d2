// Drives the program as a person at the host does: a start of the host on a device (a data
// folder), commands on its standard input, and what it printed (the screens) and logged.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Tests
{
    public sealed class ProgramRun
    {
        public string Output { get; private set; }
        public string Log { get; private set; }

        // The screens printed by each `screen` command, in order.
        public List<string> Screens { get; } = new List<string>();

        public string LastScreen
        {
            get { return Screens.Last(); }
        }

        public static string NewDevice()
        {
            return Path.Combine(Path.GetTempPath(), "apptest-" + Guid.NewGuid().ToString("N"));
        }

        // Starts the host on the device's data folder, gives it the commands and waits for it to stop.
        public static ProgramRun Start(string dataDir, IDictionary<string, string> settings, params string[] commands)
        {
            string hostDll = Path.Combine(AppContext.BaseDirectory, "Host.dll");
            var info = new ProcessStartInfo("dotnet", "\"" + hostDll + "\" --data \"" + dataDir + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            foreach (string name in new[] { "GS_REPLY_FILE", "GS_OFFLINE", "FACEBOOK_USER_ID", "FACEBOOK_ACCESS_TOKEN", "GALLERY_IMAGE", "DEVICE_ID" })
            {
                info.Environment.Remove(name);
            }
            if (settings != null)
            {
                foreach (KeyValuePair<string, string> s in settings)
                {
                    info.Environment[s.Key] = s.Value;
                }
            }
            using (Process p = Process.Start(info))
            {
                var log = p.StandardError.ReadToEndAsync();
                var output = p.StandardOutput.ReadToEndAsync();
                foreach (string c in commands)
                {
                    p.StandardInput.WriteLine(c);
                }
                p.StandardInput.Close();
                if (!p.WaitForExit(180000))
                {
                    p.Kill();
                    throw new TimeoutException("the host did not stop");
                }
                var run = new ProgramRun { Output = output.Result, Log = log.Result };
                foreach (string part in run.Output.Split("> screen\n").Skip(1))
                {
                    run.Screens.Add(part.Split("\n> ")[0]);
                }
                return run;
            }
        }

        public static ProgramRun Start(params string[] commands)
        {
            return Start(NewDevice(), null, commands);
        }

        // The first start on a device: the permissions granted on Welcome, then Login.
        public static readonly string[] GrantPermissions =
        {
            "wait 3", "click btnRequestCamera", "click btnRequestMicrophone", "click btnRequestStorage", "wait 2"
        };

        // The first start of a player who already has a profile on the server: Home after sign-up.
        public static readonly string[] SignUp = GrantPermissions.Concat(new[] { "click _signUpButton", "wait 3" }).ToArray();

        // Home's own-profile button: the profile popup.
        public static readonly string[] OpenProfile = { "click _profileButton", "wait 1" };

        // Command sequences one after the other.
        public static string[] Script(params IEnumerable<string>[] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }

        // The settings of a returning player's server: the given reply files of tests/data answer
        // first, then the player's own, then the stand-in's.
        public static Dictionary<string, string> ReturningPlayer(params string[] firstReplies)
        {
            IEnumerable<string> files = firstReplies.Append("returning-player.json").Select(f => Path.Combine(AppContext.BaseDirectory, "data", f))
                .Append(Path.Combine(AppContext.BaseDirectory, "GameSparks", "replies.json"));
            return new Dictionary<string, string> { ["GS_REPLY_FILE"] = string.Join(Path.PathSeparator, files) };
        }

        // A player who already has a profile on the server signs up on a new device: Home.
        public static ProgramRun StartReturningPlayer(params string[] commands)
        {
            return StartReturningPlayer(NewDevice(), ReturningPlayer(), commands);
        }

        // The same, the server answering first from the given reply file of tests/data.
        public static ProgramRun StartReturningPlayerWith(string replyFile, params string[] commands)
        {
            return StartReturningPlayer(NewDevice(), ReturningPlayer(replyFile), commands);
        }

        // The same on the given device with the given settings.
        public static ProgramRun StartReturningPlayer(string dataDir, IDictionary<string, string> settings, params string[] commands)
        {
            return Start(dataDir, settings, SignUp.Concat(commands).ToArray());
        }

        // A picture in the device's gallery: the PNG given in base 64, in a new file.
        public static string GalleryPhoto(string png)
        {
            string path = Path.Combine(Path.GetTempPath(), "apptest-photo-" + Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllBytes(path, Convert.FromBase64String(png));
            return path;
        }

        // The PlayerPrefs the program saved in the device's data folder.
        public static JsonObject Prefs(string dataDir)
        {
            return (JsonObject)JsonNode.Parse(File.ReadAllText(PrefsFile(dataDir)));
        }

        public static string PrefsFile(string dataDir)
        {
            return Path.Combine(dataDir, "PlayerPrefs.json");
        }

        // The requests of the given event the program sent to the server.
        public string[] Requests(string eventKey)
        {
            return Log.Split('\n')
                .Where(l => l.Contains("GameSparks request:") && l.Contains("\"eventKey\":\"" + eventKey + "\""))
                .ToArray();
        }

        // The screen's list of open popups.
        public static string Popups(string screen)
        {
            return screen.Split('\n').Single(l => l.StartsWith("popups: ")).Trim();
        }

        // The screen's lines that end with the text, in order.
        public static List<string> Lines(string screen, string end)
        {
            return screen.Split('\n').Where(l => l.EndsWith(end)).ToList();
        }

        // The texts shown at the path's end in each row of a list, in order: the rows are the
        // siblings named as the row is ("#2", "#3", ... after the later ones' names).
        public static List<string> RowTexts(string screen, string row, string end)
        {
            var line = new Regex("(^|/)" + Regex.Escape(row) + "(#\\d+)?/" + Regex.Escape(end) + " \"([^\"]*)\"");
            return screen.Split('\n').Select(l => line.Match(l)).Where(m => m.Success).Select(m => m.Groups[3].Value).ToList();
        }
    }
}
