// The stand-ins' shared analytics log (Fabric Answers, Firebase Analytics, Facebook app events): an
// event reaches its stand-in as one log line, "<service> event: <name> key=value ...". The real
// services give the program nothing back for an event.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace StandIns
{
    internal static class AnalyticsLog
    {
        internal static void Write(string service, string name, IEnumerable<KeyValuePair<string, object>> values)
        {
            StringBuilder line = new StringBuilder(service).Append(" event: ").Append(name);
            foreach (KeyValuePair<string, object> pair in values)
            {
                line.Append(' ').Append(pair.Key).Append('=').Append(pair.Value);
            }
            Debug.Log(line.ToString());
        }
    }
}
