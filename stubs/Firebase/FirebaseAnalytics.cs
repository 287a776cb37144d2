// Stand-in for Firebase Analytics (Firebase.Analytics): each event is logged (AnalyticsLog) with its
// name and parameters. SetCurrentScreen is logged as the "screen_view" event Firebase logs for it.
using System.Collections.Generic;
using StandIns;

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
            AnalyticsLog.Write("Firebase", name, new Dictionary<string, object>());
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            AnalyticsLog.Write("Firebase", name, new Dictionary<string, object> { { parameterName, parameterValue } });
        }

        public static void LogEvent(string name, string parameterName, long parameterValue)
        {
            AnalyticsLog.Write("Firebase", name, new Dictionary<string, object> { { parameterName, parameterValue } });
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (Parameter parameter in parameters)
            {
                values[parameter.Name] = parameter.Value;
            }
            AnalyticsLog.Write("Firebase", name, values);
        }

        public static void SetCurrentScreen(string screenName, string screenClassOverride)
        {
            AnalyticsLog.Write("Firebase", "screen_view", new Dictionary<string, object>
            {
                { "screen_name", screenName },
                { "screen_class", screenClassOverride }
            });
        }
    }
}
