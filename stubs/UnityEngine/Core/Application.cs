// Stand-in for Unity's Application: the player runs as an Android device build (not the editor);
// its folders come from settings (the data folder from APP_DATA_DIR, default ./data), OpenURL is
// logged and recorded, Quit asks the host to stop.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        private static string _dataDir;
        private static string _srcDir;

        // URLs the program asked to open, in order.
        public static readonly List<string> OpenedUrls = new List<string>();

        public static bool IsQuitting { get; private set; }

        // The device is online: the program's server is the GameSparks stand-in on this machine.
        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        public static string version
        {
            get { return "1.0"; }
        }

        // The app's data folder (Android's files dir); the setting APP_DATA_DIR, else ./data.
        public static string persistentDataPath
        {
            get
            {
                if (_dataDir == null)
                {
                    string dir = Environment.GetEnvironmentVariable("APP_DATA_DIR");
                    _dataDir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "data" : dir);
                }
                Directory.CreateDirectory(_dataDir);
                return _dataDir;
            }
        }

        public static string temporaryCachePath
        {
            get
            {
                string dir = Path.Combine(persistentDataPath, "cache");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        // The project's source folder: Resources/ and StreamingAssets/ live under it. The setting
        // APP_SRC_DIR, else the nearest src/ folder above the program.
        internal static string SourcePath
        {
            get
            {
                if (_srcDir == null)
                {
                    string dir = Environment.GetEnvironmentVariable("APP_SRC_DIR");
                    if (string.IsNullOrEmpty(dir))
                    {
                        for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                        {
                            if (File.Exists(Path.Combine(d.FullName, "src", "Assembly-CSharp.csproj")))
                            {
                                dir = Path.Combine(d.FullName, "src");
                                break;
                            }
                        }
                    }
                    _srcDir = Path.GetFullPath(dir ?? "src");
                }
                return _srcDir;
            }
        }

        public static string dataPath
        {
            get { return SourcePath; }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(SourcePath, "StreamingAssets"); }
        }

        internal static void Configure(string dataDir)
        {
            _dataDir = dataDir == null ? null : Path.GetFullPath(dataDir);
            IsQuitting = false;
            OpenedUrls.Clear();
        }

        public static void OpenURL(string url)
        {
            OpenedUrls.Add(url);
            Debug.Log("OpenURL: " + url);
        }

        public static void Quit()
        {
            IsQuitting = true;
            Debug.Log("Application.Quit");
        }
    }
}
