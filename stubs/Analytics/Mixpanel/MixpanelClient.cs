// Stand-in for Mixpanel.MixpanelClient (the Mixpanel analytics client library): builds each message as the service
// takes it (JSON, base64 in a "data=" form body) and hands it to the configured post function. It posts to its own
// setting ServerUrl, this machine unless a run sets another address.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Mixpanel
{
    public class MixpanelClient : IMixpanelClient
    {
        /// <summary>Address the track and engage endpoints are under.</summary>
        public static string ServerUrl { get; set; } = "http://127.0.0.1";

        private readonly string _token;
        private readonly MixpanelConfig _config;
        private readonly object _superProperties;

        public MixpanelClient(string token, MixpanelConfig config, object superProperties)
        {
            _token = token;
            _config = config;
            _superProperties = superProperties;
        }

        public void Track(string @event, object distinctId, object properties)
        {
            var props = new Dictionary<string, object>();
            AddProperties(props, _superProperties);
            AddProperties(props, properties);
            props["token"] = _token;
            props["distinct_id"] = distinctId;
            props["time"] = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
            Send("track", new Dictionary<string, object> { { "event", @event }, { "properties", props } });
        }

        public void PeopleSet(object distinctId, object properties)
        {
            Engage("$set", distinctId, properties);
        }

        public void PeopleSetOnce(object distinctId, object properties)
        {
            Engage("$set_once", distinctId, properties);
        }

        private void Engage(string operation, object distinctId, object properties)
        {
            var values = new Dictionary<string, object>();
            AddProperties(values, properties);
            Send("engage", new Dictionary<string, object> { { "$token", _token }, { "$distinct_id", distinctId }, { operation, values } });
        }

        private void Send(string endpoint, object message)
        {
            if (_config == null || _config.HttpPostFn == null) return;
            var json = new StringBuilder();
            WriteJson(json, message);
            _config.HttpPostFn(ServerUrl.TrimEnd('/') + "/" + endpoint, "data=" + Convert.ToBase64String(Encoding.UTF8.GetBytes(json.ToString())));
        }

        /// <summary>A dictionary's entries, or an object's public properties and fields under their MixpanelName.</summary>
        private static void AddProperties(IDictionary<string, object> into, object source)
        {
            if (source == null) return;
            if (source is IDictionary dictionary)
            {
                foreach (DictionaryEntry entry in dictionary) into[Convert.ToString(entry.Key)] = entry.Value;
                return;
            }
            foreach (MemberInfo member in source.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                var property = member as PropertyInfo;
                var field = member as FieldInfo;
                if ((property == null || !property.CanRead || property.GetIndexParameters().Length > 0) && field == null) continue;
                var name = member.GetCustomAttribute<MixpanelNameAttribute>();
                into[name != null ? name.Name : member.Name] = property != null ? property.GetValue(source) : field.GetValue(source);
            }
        }

        private static void WriteJson(StringBuilder json, object value)
        {
            if (value == null) json.Append("null");
            else if (value is bool b) json.Append(b ? "true" : "false");
            else if (value is DateTime time) WriteString(json, time.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
            else if (value is IDictionary dictionary)
            {
                json.Append('{');
                bool first = true;
                foreach (DictionaryEntry entry in dictionary)
                {
                    if (!first) json.Append(',');
                    first = false;
                    WriteString(json, Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                    json.Append(':');
                    WriteJson(json, entry.Value);
                }
                json.Append('}');
            }
            else if (value is IEnumerable list && !(value is string))
            {
                json.Append('[');
                bool first = true;
                foreach (object item in list)
                {
                    if (!first) json.Append(',');
                    first = false;
                    WriteJson(json, item);
                }
                json.Append(']');
            }
            else if (value.GetType().IsPrimitive && !(value is char)) json.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            else if (value is decimal) json.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            else WriteString(json, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        private static void WriteString(StringBuilder json, string text)
        {
            json.Append('"');
            foreach (char c in text)
            {
                if (c == '"' || c == '\\') json.Append('\\').Append(c);
                else if (c < ' ') json.Append("\\u").Append(((int)c).ToString("x4"));
                else json.Append(c);
            }
            json.Append('"');
        }
    }
}
