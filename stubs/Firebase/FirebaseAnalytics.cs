// Stand-in for Firebase Analytics (Firebase.Analytics): each event is recorded in
// FirebaseEventLog.Events (name and parameters) and logged with Debug.Log. SetCurrentScreen is
// recorded as the "screen_view" event Firebase logs for it.
using System.Collections.Generic;
using System.Text;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public Parameter(string parameterName, string parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public Parameter(string parameterName, long parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public Parameter(string parameterName, double parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        internal string Name { get; private set; }

        internal object Value { get; private set; }
    }

    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Record(name, new Dictionary<string, object>());
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Record(name, new Dictionary<string, object> { { parameterName, parameterValue } });
        }

        public static void LogEvent(string name, string parameterName, long parameterValue)
        {
            Record(name, new Dictionary<string, object> { { parameterName, parameterValue } });
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (Parameter parameter in parameters)
            {
                values[parameter.Name] = parameter.Value;
            }
            Record(name, values);
        }

        public static void SetCurrentScreen(string screenName, string screenClassOverride)
        {
            Record("screen_view", new Dictionary<string, object>
            {
                { "screen_name", screenName },
                { "screen_class", screenClassOverride }
            });
        }

        private static void Record(string name, Dictionary<string, object> parameters)
        {
            lock (FirebaseEventLog.Events)
            {
                FirebaseEventLog.Events.Add(new FirebaseEventLog.Entry { Name = name, Parameters = parameters });
            }
            StringBuilder line = new StringBuilder("Firebase event: ").Append(name);
            foreach (KeyValuePair<string, object> pair in parameters)
            {
                line.Append(' ').Append(pair.Key).Append('=').Append(pair.Value);
            }
            UnityEngine.Debug.Log(line.ToString());
        }
    }

    /// <summary>
    /// Every event sent to FirebaseAnalytics, in order (the stand-in's record; not part of the SDK).
    /// </summary>
    public static class FirebaseEventLog
    {
        public sealed class Entry
        {
            public string Name;
            public Dictionary<string, object> Parameters;
        }

        public static readonly List<Entry> Events = new List<Entry>();
    }
}
