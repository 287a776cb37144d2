// Stand-in for Firebase Remote Config (Firebase.RemoteConfig). Nothing can be fetched here, so a
// value is the default the program set, or empty when it set none. The program imports the
// namespace (GameManager.cs, LoadingManager.cs); these are the members a config reader needs.
using System.Collections.Generic;
using System.Globalization;

namespace Firebase.RemoteConfig
{
    public struct ConfigValue
    {
        private readonly string _text;

        internal ConfigValue(string text)
        {
            _text = text ?? string.Empty;
        }

        public string StringValue
        {
            get { return _text ?? string.Empty; }
        }

        public long LongValue
        {
            get
            {
                long value;
                return long.TryParse(StringValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0L;
            }
        }
    }

    public static class FirebaseRemoteConfig
    {
        private static readonly Dictionary<string, string> Defaults = new Dictionary<string, string>();

        public static void SetDefaults(IDictionary<string, object> defaults)
        {
            Defaults.Clear();
            foreach (KeyValuePair<string, object> pair in defaults)
            {
                Defaults[pair.Key] = pair.Value is bool flag
                    ? (flag ? "true" : "false")
                    : System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
            }
        }

        // A fresh start of the player: no defaults (for the engine host's reset).
        internal static void ResetState()
        {
            Defaults.Clear();
        }

        public static ConfigValue GetValue(string key)
        {
            string text;
            return new ConfigValue(Defaults.TryGetValue(key, out text) ? text : string.Empty);
        }
    }
}
