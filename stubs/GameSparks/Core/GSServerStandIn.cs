// Stand-in for the GameSparks cloud server the SDK talks to. It is scripted: each request is
// answered from a reply file (setting GS_REPLY_FILE, else GameSparks/replies.json next to the
// assembly). An entry matches a request by "@class" and/or eventKey and optionally by request
// fields; it gives the response body and the messages the server then sends. Answers and messages
// arrive on later frames through a hidden persistent object, on the main thread, as the SDK
// delivers them in Unity. Push injects a message as if the server had sent it.
//
// Reply file (the setting may name several, separated as in PATH; earlier ones come first):
// { "replies": [ {
//     "request": ".DeviceAuthenticationRequest",   (optional) the request's "@class"
//     "event": "getPlayerInfo",                     (optional) the request's eventKey
//     "when": { "target_id": "p2" },               (optional) request fields that must be equal
//     "once": true,                                 (optional) used for one request only; kept in
//                                                   GameSparksServer.json in the data folder
//     "response": { "scriptData": { ... } },        fields of the response ("error" makes HasErrors)
//     "messages": [ { "extCode": "...", "data": { ... }, "delay": 2 } ]   sent after the response;
//                                                   "@class" defaults to ".ScriptMessage", delay in s
// } ] }
// Of the matching entries the one with the most "when" fields wins, then the first in the file.
// In response and messages, "{{field}}" is replaced by that field of the request.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using GameSparks.Api.Messages;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace GameSparks.Core
{
    public static class GSServerStandIn
    {
        public const string ReplyFileSetting = "GS_REPLY_FILE";
        public const string OfflineSetting = "GS_OFFLINE";
        const string StateFileName = "GameSparksServer.json";

        static readonly Regex Placeholder = new Regex(@"\{\{([A-Za-z0-9_@]+)\}\}");

        static List<JObject> _replies;
        static HashSet<string> _usedOnce;
        static bool _connecting;
        static int _requestCount;
        static GSServerPump _pump;

        public static string ReplyFilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(ReplyFileSetting);
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(AppContext.BaseDirectory, "GameSparks", "replies.json");
                }
                return path;
            }
        }

        public static bool Offline
        {
            get { return Environment.GetEnvironmentVariable(OfflineSetting) == "1"; }
        }

        /// <summary>
        /// Delivers a message (or a JSON array of messages) as if the server had sent it.
        /// </summary>
        public static void Push(string json)
        {
            JToken token;
            try
            {
                token = JToken.Parse(json);
            }
            catch (JsonException e)
            {
                Debug.LogError("GameSparks push: not JSON: " + e.Message);
                return;
            }
            var messages = token is JArray array ? array : new JArray(token);
            foreach (JToken message in messages)
            {
                if (message is JObject obj)
                {
                    ScheduleMessage(obj);
                }
                else
                {
                    Debug.LogError("GameSparks push: a message is a JSON object: " + message.ToString(Formatting.None));
                }
            }
        }

        /// <summary>
        /// Forgets the requests, pending answers, connection, real-time session and loaded replies,
        /// as after a restart of the app (call it with the engine's reset). The state of "once"
        /// entries is read again from the data folder.
        /// </summary>
        public static void Reset()
        {
            _replies = null;
            _usedOnce = null;
            _connecting = false;
            _requestCount = 0;
            if (!ReferenceEquals(_pump, null))
            {
                _pump.Clear();
                _pump = null;
            }
            GS.Reset();
            GameSparksRTUnity.Forget();
        }

        internal static void Connect()
        {
            if (Offline)
            {
                Debug.Log("GameSparks: offline (" + OfflineSetting + "=1), the server is never reached");
                return;
            }
            if (GS.Available || _connecting)
            {
                return;
            }
            _connecting = true;
            Schedule(0f, () =>
            {
                if (_connecting)
                {
                    _connecting = false;
                    GS.SetAvailable(true);
                }
            });
        }

        internal static void Send(GSObject request, Action<GSObject> callback)
        {
            _requestCount++;
            string requestId = _requestCount.ToString(CultureInfo.InvariantCulture);
            var received = new GSData(GSJson.From(request.JSON) as IDictionary<string, object>);
            Debug.Log("GameSparks request: " + received.JSON);

            string type = received.GetString("@class");
            JObject response = new JObject
            {
                { "@class", ResponseClass(type) },
                { "requestId", requestId }
            };
            JArray messages = null;

            if (!GS.Available)
            {
                response["error"] = new JObject { { "error", "timeout" } };
            }
            else
            {
                JObject entry = FindReply(received);
                if (entry == null)
                {
                    string eventKey = received.GetString("eventKey");
                    Debug.LogWarning("GameSparks: no reply for " + type + (eventKey != null ? " " + eventKey : string.Empty));
                    response["error"] = eventKey != null
                        ? new JObject { { "eventKey", "NOT_FOUND" } }
                        : new JObject { { "@class", "NOT_SUPPORTED" } };
                }
                else
                {
                    if (entry["response"] is JObject body)
                    {
                        response.Merge(Fill(body, received));
                    }
                    messages = entry["messages"] != null ? (JArray)Fill(entry["messages"], received) : null;
                }
            }

            var answer = new GSObject(GSJson.FromToken(response) as IDictionary<string, object>);
            Schedule(0f, () =>
            {
                Debug.Log("GameSparks response: " + answer.JSON);
                callback(answer);
                if (messages != null)
                {
                    foreach (JToken message in messages)
                    {
                        ScheduleMessage((JObject)message);
                    }
                }
            });
        }

        static void ScheduleMessage(JObject message)
        {
            message = (JObject)message.DeepClone();
            float delay = message["delay"] != null ? message.Value<float>("delay") : 0f;
            message.Remove("delay");
            if (message["@class"] == null)
            {
                message.AddFirst(new JProperty("@class", ".ScriptMessage"));
            }
            var data = new GSData(GSJson.FromToken(message) as IDictionary<string, object>);
            Schedule(delay, () =>
            {
                if (!GS.Available)
                {
                    Debug.LogWarning("GameSparks: not connected, message dropped: " + data.JSON);
                    return;
                }
                Debug.Log("GameSparks message: " + data.JSON);
                if (!GSMessage.Handle(data))
                {
                    Debug.LogWarning("GameSparks: no handler for message " + data.GetString("@class"));
                }
            });
        }

        static string ResponseClass(string requestClass)
        {
            if (requestClass == ".DeviceAuthenticationRequest" || requestClass == ".FacebookConnectRequest")
            {
                return ".AuthenticationResponse";
            }
            return requestClass != null ? requestClass.Replace("Request", "Response") : null;
        }

        static JObject FindReply(GSData request)
        {
            LoadReplies();
            string type = request.GetString("@class");
            string eventKey = request.GetString("eventKey");
            JObject best = null;
            int bestScore = -1;
            foreach (JObject entry in _replies)
            {
                if (entry["request"] != null && entry.Value<string>("request") != type)
                {
                    continue;
                }
                if (entry["event"] != null && entry.Value<string>("event") != eventKey)
                {
                    continue;
                }
                if (entry["request"] == null && entry["event"] == null)
                {
                    continue;
                }
                if (entry.Value<bool?>("once") == true && _usedOnce.Contains(EntryKey(entry)))
                {
                    continue;
                }
                int score = 0;
                bool matches = true;
                if (entry["when"] is JObject when)
                {
                    foreach (JProperty field in when.Properties())
                    {
                        object value;
                        request.BaseData.TryGetValue(field.Name, out value);
                        if (!SameValue(value, field.Value))
                        {
                            matches = false;
                            break;
                        }
                        score++;
                    }
                }
                if (matches && score > bestScore)
                {
                    best = entry;
                    bestScore = score;
                }
            }
            if (best != null && best.Value<bool?>("once") == true)
            {
                _usedOnce.Add(EntryKey(best));
                SaveState();
            }
            return best;
        }

        static bool SameValue(object value, JToken expected)
        {
            if (expected is JValue expectedValue)
            {
                if (value == null || expectedValue.Value == null)
                {
                    return value == null && expectedValue.Value == null;
                }
                return Convert.ToString(value, CultureInfo.InvariantCulture) == Convert.ToString(expectedValue.Value, CultureInfo.InvariantCulture);
            }
            return value != null && JToken.DeepEquals(JToken.Parse(GSJson.To(value)), expected);
        }

        // Replaces "{{field}}" with the request's field: a whole-string placeholder keeps the
        // field's type, one inside a longer string is replaced as text.
        static JToken Fill(JToken token, GSData request)
        {
            JToken copy = token.DeepClone();
            var strings = new List<JValue>();
            var tokens = new List<JToken> { copy };
            if (copy is JContainer container)
            {
                tokens.AddRange(container.Descendants());
            }
            foreach (JToken item in tokens)
            {
                if (item is JValue value && value.Type == JTokenType.String)
                {
                    strings.Add(value);
                }
            }
            foreach (JValue value in strings)
            {
                string text = (string)value.Value;
                Match whole = Placeholder.Match(text);
                if (whole.Success && whole.Value == text)
                {
                    object field;
                    request.BaseData.TryGetValue(whole.Groups[1].Value, out field);
                    JToken replacement = field == null ? JValue.CreateNull() : JToken.Parse(GSJson.To(field));
                    if (value == copy)
                    {
                        return replacement;
                    }
                    value.Replace(replacement);
                }
                else if (whole.Success)
                {
                    value.Value = Placeholder.Replace(text, m => request.GetString(m.Groups[1].Value) ?? string.Empty);
                }
            }
            return copy;
        }

        static void LoadReplies()
        {
            if (_replies != null)
            {
                return;
            }
            _replies = new List<JObject>();
            // The setting may name several files (separated as in PATH); earlier files come first.
            foreach (string path in ReplyFilePath.Split(Path.PathSeparator))
            {
                if (!File.Exists(path))
                {
                    Debug.LogError("GameSparks: reply file not found: " + path);
                    continue;
                }
                try
                {
                    JObject root = JObject.Parse(File.ReadAllText(path));
                    if (root["replies"] is JArray replies)
                    {
                        foreach (JToken entry in replies)
                        {
                            if (entry is JObject obj)
                            {
                                _replies.Add(obj);
                            }
                        }
                    }
                    Debug.Log("GameSparks: " + _replies.Count + " replies from " + path);
                }
                catch (JsonException e)
                {
                    Debug.LogError("GameSparks: reply file " + path + " is not valid JSON: " + e.Message);
                }
            }
            _usedOnce = new HashSet<string>();
            string statePath = StatePath();
            if (File.Exists(statePath))
            {
                _usedOnce.UnionWith(JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(statePath)));
            }
        }

        static void SaveState()
        {
            string statePath = StatePath();
            Directory.CreateDirectory(Path.GetDirectoryName(statePath));
            File.WriteAllText(statePath, JsonConvert.SerializeObject(new List<string>(_usedOnce), Formatting.Indented));
        }

        static string StatePath()
        {
            return Path.Combine(Application.persistentDataPath, StateFileName);
        }

        static string EntryKey(JObject entry)
        {
            return entry.ToString(Formatting.None);
        }

        static void Schedule(float delay, Action action)
        {
            if (_pump == null)
            {
                var host = new GameObject("GameSparksServerStandIn");
                UnityEngine.Object.DontDestroyOnLoad(host);
                _pump = host.AddComponent<GSServerPump>();
            }
            _pump.Add(delay, action);
        }
    }

    /// <summary>
    /// Runs the server's answers on the main thread: each on a later frame than it was scheduled,
    /// and not before its delay in game time has passed.
    /// </summary>
    internal class GSServerPump : MonoBehaviour
    {
        class Item
        {
            public int Frame;
            public float Time;
            public Action Action;
        }

        readonly List<Item> _items = new List<Item>();

        public void Add(float delay, Action action)
        {
            _items.Add(new Item { Frame = UnityEngine.Time.frameCount, Time = UnityEngine.Time.time + delay, Action = action });
        }

        public void Clear()
        {
            _items.Clear();
        }

        void Update()
        {
            var due = new List<Item>();
            foreach (Item item in _items)
            {
                if (item.Frame < UnityEngine.Time.frameCount && item.Time <= UnityEngine.Time.time)
                {
                    due.Add(item);
                }
            }
            foreach (Item item in due)
            {
                _items.Remove(item);
                try
                {
                    item.Action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
