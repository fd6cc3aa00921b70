// Stand-in for the game's servers (not the real servers): JSON and dictionary helpers of the stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace GameServer
{
    /// <summary>
    /// JSON through System.Text.Json: objects become Dictionary&lt;string,object&gt;, arrays List&lt;object&gt;,
    /// whole numbers int (long when too big), other numbers double.
    /// </summary>
    public static class Json
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public static object Parse(string text)
        {
            using (JsonDocument doc = JsonDocument.Parse(text))
            {
                return FromElement(doc.RootElement);
            }
        }

        public static string Serialize(object value)
        {
            return JsonSerializer.Serialize<object>(value, Options);
        }

        /// <summary>
        /// JsonSerializer.Deserialize&lt;object&gt; would give JsonElement values. This instead
        /// gives plain dictionaries, lists, strings, numbers, bools and null, which stay usable
        /// after the JsonDocument is disposed.
        /// </summary>
        static object FromElement(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        dic[p.Name] = FromElement(p.Value);
                    }
                    return dic;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        list.Add(FromElement(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    int i;
                    long l;
                    if (e.TryGetInt32(out i))
                    {
                        return i;
                    }
                    // An integer outside the int range, such as 3000000000, fails TryGetInt32 and
                    // comes back as a long.
                    if (e.TryGetInt64(out l))
                    {
                        return l;
                    }
                    // A number with a fraction or exponent, or an integer outside the long range,
                    // comes back as a double, so precision can be lost.
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                // JSON null becomes a C# null, so D.Has treats a key holding null the same as a
                // missing key.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Deep copy of a parsed JSON value (dictionaries and lists are copied, the rest is shared).
        /// </summary>
        public static object Copy(object value)
        {
            Dictionary<string, object> dic = value as Dictionary<string, object>;
            if (dic != null)
            {
                Dictionary<string, object> copy = new Dictionary<string, object>();
                foreach (KeyValuePair<string, object> kv in dic)
                {
                    copy[kv.Key] = Copy(kv.Value);
                }
                return copy;
            }
            List<object> list = value as List<object>;
            if (list != null)
            {
                List<object> copy = new List<object>();
                foreach (object item in list)
                {
                    copy.Add(Copy(item));
                }
                return copy;
            }
            return value;
        }
    }

    /// <summary>
    /// Short helpers to read and build the dictionaries of the state and of the messages.
    /// </summary>
    static class D
    {
        public static Dictionary<string, object> Obj(params object[] keyValues)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            for (int i = 0; i + 1 < keyValues.Length; i += 2)
            {
                dic[(string)keyValues[i]] = keyValues[i + 1];
            }
            return dic;
        }

        public static Dictionary<string, object> CopyOf(Dictionary<string, object> dic)
        {
            return (Dictionary<string, object>)Json.Copy(dic);
        }

        public static object Get(Dictionary<string, object> dic, string key)
        {
            object value;
            if (dic == null || !dic.TryGetValue(key, out value))
            {
                return null;
            }
            return value;
        }

        public static bool Has(Dictionary<string, object> dic, string key)
        {
            return Get(dic, key) != null;
        }

        public static int Int(object value, int def = 0)
        {
            if (value == null)
            {
                return def;
            }
            if (value is int)
            {
                return (int)value;
            }
            if (value is long || value is double || value is float)
            {
                return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
            if (value is bool)
            {
                return (bool)value ? 1 : 0;
            }
            int result;
            return int.TryParse(value.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : def;
        }

        public static int Int(Dictionary<string, object> dic, string key, int def = 0)
        {
            return Int(Get(dic, key), def);
        }

        public static long Long(Dictionary<string, object> dic, string key)
        {
            object value = Get(dic, key);
            long result;
            if (value == null)
            {
                return 0;
            }
            if (value is int || value is long || value is double)
            {
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }
            return long.TryParse(value.ToString(), out result) ? result : 0;
        }

        public static string Str(object value)
        {
            if (value == null)
            {
                return null;
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static string Str(Dictionary<string, object> dic, string key)
        {
            return Str(Get(dic, key));
        }

        public static void Add(Dictionary<string, object> dic, string key, int amount)
        {
            dic[key] = Int(dic, key) + amount;
        }

        /// <summary>
        /// The list under key; created and stored when missing.
        /// </summary>
        public static List<object> List(Dictionary<string, object> dic, string key)
        {
            List<object> list = Get(dic, key) as List<object>;
            if (list == null)
            {
                list = new List<object>();
                dic[key] = list;
            }
            return list;
        }

        /// <summary>
        /// The dictionary under key; created and stored when missing.
        /// </summary>
        public static Dictionary<string, object> Dic(Dictionary<string, object> dic, string key)
        {
            Dictionary<string, object> child = Get(dic, key) as Dictionary<string, object>;
            if (child == null)
            {
                child = new Dictionary<string, object>();
                dic[key] = child;
            }
            return child;
        }

        /// <summary>
        /// The dictionaries of a list value (other entries skipped).
        /// </summary>
        public static List<Dictionary<string, object>> Dics(object listValue)
        {
            List<Dictionary<string, object>> result = new List<Dictionary<string, object>>();
            IEnumerable list = listValue as IEnumerable;
            if (list != null && !(listValue is string) && !(listValue is Dictionary<string, object>))
            {
                foreach (object item in list)
                {
                    Dictionary<string, object> dic = item as Dictionary<string, object>;
                    if (dic != null)
                    {
                        result.Add(dic);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The entry of list whose key equals value (compared as strings), or null.
        /// </summary>
        public static Dictionary<string, object> Find(object listValue, string key, object value)
        {
            string wanted = Str(value);
            if (wanted == null)
            {
                return null;
            }
            foreach (Dictionary<string, object> dic in Dics(listValue))
            {
                if (Str(dic, key) == wanted)
                {
                    return dic;
                }
            }
            return null;
        }

        /// <summary>
        /// Strings of a request list (ids sent as strings or numbers); a single value gives one entry.
        /// </summary>
        public static List<string> Strs(object value)
        {
            List<string> result = new List<string>();
            List<object> list = value as List<object>;
            if (list != null)
            {
                foreach (object item in list)
                {
                    if (item != null)
                    {
                        result.Add(Str(item));
                    }
                }
            }
            else if (value != null && Str(value).Length > 0)
            {
                result.Add(Str(value));
            }
            return result;
        }

        /// <summary>
        /// Fills the keys of defaults missing in dic (deep copies).
        /// </summary>
        public static void Fill(Dictionary<string, object> dic, Dictionary<string, object> defaults)
        {
            if (defaults == null)
            {
                return;
            }
            foreach (KeyValuePair<string, object> kv in defaults)
            {
                if (!dic.ContainsKey(kv.Key))
                {
                    dic[kv.Key] = Json.Copy(kv.Value);
                }
            }
        }
    }
}
