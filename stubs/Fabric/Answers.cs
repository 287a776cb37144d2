// Stand-in for Fabric Answers (Fabric.Answers): each event is logged (AnalyticsLog) with its name
// and attributes. The built-in events go under Answers' own names (levelStart, levelEnd, search,
// contentView) with their fields as attributes.
using System.Collections.Generic;
using StandIns;

namespace Fabric.Answers
{
    public class Answers
    {
        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes = null)
        {
            Record(eventName, customAttributes, null);
        }

        public static void LogLevelStart(string level = null, Dictionary<string, object> customAttributes = null)
        {
            Record("levelStart", customAttributes, new Dictionary<string, object> { { "level", level } });
        }

        public static void LogLevelEnd(string level = null, double? score = null, bool? success = null, Dictionary<string, object> customAttributes = null)
        {
            Dictionary<string, object> fields = new Dictionary<string, object> { { "level", level } };
            if (score.HasValue)
            {
                fields["score"] = score.Value;
            }
            if (success.HasValue)
            {
                fields["success"] = success.Value;
            }
            Record("levelEnd", customAttributes, fields);
        }

        public static void LogSearch(string query = null, Dictionary<string, object> customAttributes = null)
        {
            Record("search", customAttributes, new Dictionary<string, object> { { "query", query } });
        }

        public static void LogContentView(string contentName = null, string contentType = null, string contentId = null, Dictionary<string, object> customAttributes = null)
        {
            Record("contentView", customAttributes, new Dictionary<string, object>
            {
                { "contentName", contentName },
                { "contentType", contentType },
                { "contentId", contentId }
            });
        }

        private static void Record(string name, Dictionary<string, object> customAttributes, Dictionary<string, object> fields)
        {
            Dictionary<string, object> attributes = fields ?? new Dictionary<string, object>();
            if (customAttributes != null)
            {
                foreach (KeyValuePair<string, object> pair in customAttributes)
                {
                    attributes[pair.Key] = pair.Value;
                }
            }
            AnalyticsLog.Write("Answers", name, attributes);
        }
    }
}
