// Stand-in for the GameSparks client SDK: the data classes (GSData, GSRequestData, GSObject) and
// GSJson. A GSData wraps a JSON object held as a dictionary (objects are IDictionary<string, object>,
// arrays List<object>, numbers long or double).
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameSparks.Core
{
    public class GSData
    {
        protected IDictionary<string, object> _data;

        public GSData()
        {
            _data = new Dictionary<string, object>();
        }

        public GSData(IDictionary<string, object> data)
        {
            _data = data ?? new Dictionary<string, object>();
        }

        public IDictionary<string, object> BaseData
        {
            get { return _data; }
        }

        public string JSON
        {
            get { return GSJson.To(_data); }
        }

        public bool ContainsKey(string key)
        {
            return _data.ContainsKey(key);
        }

        public string GetString(string name)
        {
            object value = Get(name);
            if (value == null)
            {
                return null;
            }
            if (value is string s)
            {
                return s;
            }
            if (value is IDictionary<string, object> || value is List<object>)
            {
                return GSJson.To(value);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public long? GetNumber(string name)
        {
            return ToLong(Get(name));
        }

        public int? GetInt(string name)
        {
            long? value = ToLong(Get(name));
            return value.HasValue ? (int?)(int)value.Value : null;
        }

        public double? GetDouble(string name)
        {
            return ToDouble(Get(name));
        }

        public bool? GetBoolean(string name)
        {
            object value = Get(name);
            if (value is bool b)
            {
                return b;
            }
            if (value is string s && bool.TryParse(s, out bool parsed))
            {
                return parsed;
            }
            return null;
        }

        public GSData GetGSData(string name)
        {
            return Get(name) is IDictionary<string, object> dict ? new GSData(dict) : null;
        }

        public List<GSData> GetGSDataList(string name)
        {
            if (!(Get(name) is List<object> list))
            {
                return null;
            }
            var result = new List<GSData>();
            foreach (object item in list)
            {
                if (item is IDictionary<string, object> dict)
                {
                    result.Add(new GSData(dict));
                }
            }
            return result;
        }

        public List<string> GetStringList(string name)
        {
            if (!(Get(name) is List<object> list))
            {
                return null;
            }
            var result = new List<string>();
            foreach (object item in list)
            {
                result.Add(item == null ? null : Convert.ToString(item, CultureInfo.InvariantCulture));
            }
            return result;
        }

        public List<int> GetIntList(string name)
        {
            if (!(Get(name) is List<object> list))
            {
                return null;
            }
            var result = new List<int>();
            foreach (object item in list)
            {
                long? value = ToLong(item);
                if (value.HasValue)
                {
                    result.Add((int)value.Value);
                }
            }
            return result;
        }

        public override string ToString()
        {
            return JSON;
        }

        // Lets a JSON text be read as data: (GSData)response.ScriptData.JSON.
        public static explicit operator GSData(string json)
        {
            return new GSData(GSJson.From(json) as IDictionary<string, object>);
        }

        object Get(string name)
        {
            object value;
            return name != null && _data.TryGetValue(name, out value) ? value : null;
        }

        static long? ToLong(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case long l:
                    return l;
                case int i:
                    return i;
                case double d:
                    return (long)d;
                case float f:
                    return (long)f;
                case string s:
                    if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out long parsed))
                    {
                        return parsed;
                    }
                    if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double parsedDouble))
                    {
                        return (long)parsedDouble;
                    }
                    return null;
                case IConvertible c when !(value is bool):
                    return Convert.ToInt64(c, CultureInfo.InvariantCulture);
                default:
                    return null;
            }
        }

        static double? ToDouble(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case bool _:
                    return null;
                case string s:
                    if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double parsed))
                    {
                        return parsed;
                    }
                    return null;
                case IConvertible c:
                    return Convert.ToDouble(c, CultureInfo.InvariantCulture);
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Data that is built up and sent with a request.
    /// </summary>
    public class GSRequestData : GSData
    {
        public GSRequestData()
        {
        }

        public GSRequestData(IDictionary<string, object> data) : base(data)
        {
        }

        public GSRequestData(string json) : base(GSJson.From(json) as IDictionary<string, object>)
        {
        }

        public GSRequestData AddString(string paramName, string value)
        {
            _data[paramName] = value;
            return this;
        }

        public GSRequestData AddNumber(string paramName, long value)
        {
            _data[paramName] = value;
            return this;
        }

        public GSRequestData AddBoolean(string paramName, bool value)
        {
            _data[paramName] = value;
            return this;
        }

        public GSRequestData AddObject(string paramName, GSData value)
        {
            _data[paramName] = value != null ? value.BaseData : null;
            return this;
        }
    }

    /// <summary>
    /// A typed JSON object: its "@class" names the request, response or message, e.g. ".LogEventRequest".
    /// </summary>
    public class GSObject : GSRequestData
    {
        public GSObject(string type)
        {
            AddString("@class", "." + type);
        }

        public GSObject(IDictionary<string, object> data) : base(data)
        {
        }
    }

    public static class GSJson
    {
        /// <summary>
        /// Parses JSON into plain values: IDictionary&lt;string, object&gt;, List&lt;object&gt;,
        /// string, long, double, bool or null.
        /// </summary>
        public static object From(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            var settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };
            JToken token = JsonConvert.DeserializeObject<JToken>(json, settings);
            return FromToken(token);
        }

        public static string To(object value)
        {
            return JsonConvert.SerializeObject(value, Formatting.None);
        }

        internal static object FromToken(JToken token)
        {
            if (token == null)
            {
                return null;
            }
            switch (token.Type)
            {
                case JTokenType.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (JProperty property in ((JObject)token).Properties())
                    {
                        dict[property.Name] = FromToken(property.Value);
                    }
                    return dict;
                case JTokenType.Array:
                    var list = new List<object>();
                    foreach (JToken item in (JArray)token)
                    {
                        list.Add(FromToken(item));
                    }
                    return list;
                case JTokenType.Integer:
                    return token.Value<long>();
                case JTokenType.Float:
                    return token.Value<double>();
                case JTokenType.Boolean:
                    return token.Value<bool>();
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return token.ToString();
            }
        }
    }
}
