// Drives the program as a person at the host does: a start of the host on a device (a data
// folder), commands on its standard input, and what it printed (the screens) and logged.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Tests
{
    public sealed class ProgramRun
    {
        public string Output { get; private set; }
        public string Log { get; private set; }

        // The screens printed by each `screen` command, in order.
        public List<string> Screens { get; } = new List<string>();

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

        // A player who already has a profile on the server signs up on a new device: Home.
        public static ProgramRun StartReturningPlayer(params string[] commands)
        {
            var settings = new Dictionary<string, string>
            {
                ["GS_REPLY_FILE"] = Path.Combine(AppContext.BaseDirectory, "data", "returning-player.json") + Path.PathSeparator
                    + Path.Combine(AppContext.BaseDirectory, "GameSparks", "replies.json")
            };
            return Start(NewDevice(), settings, GrantPermissions.Concat(new[] { "click _signUpButton", "wait 3" }).Concat(commands).ToArray());
        }

        public string LastScreen
        {
            get { return Screens.Last(); }
        }
    }
}
