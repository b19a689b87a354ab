// Stand-in for the GameSparks SDK's GameSparks.Core.GSData (a JSON object: typed getters, real JSON text).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace GameSparks.Core
{
    public class GSData
    {
        internal IDictionary<string, object> data;

        public GSData(IDictionary<string, object> data)
        {
            this.data = data;
        }

        public string JSON
        {
            get { return ToJson(this); }
        }

        public bool ContainsKey(string key)
        {
            return data.ContainsKey(key);
        }

        public string GetString(string name)
        {
            object value;
            data.TryGetValue(name, out value);
            return value as string;
        }

        public int? GetInt(string name)
        {
            object value;
            data.TryGetValue(name, out value);
            if (value is double)
            {
                return (int)(double)value;
            }
            if (value is long)
            {
                return (int)(long)value;
            }
            if (value is int)
            {
                return (int)value;
            }
            return null;
        }

        public long? GetLong(string name)
        {
            object value;
            data.TryGetValue(name, out value);
            if (value is double)
            {
                return (long)(double)value;
            }
            if (value is long)
            {
                return (long)value;
            }
            if (value is int)
            {
                return (int)value;
            }
            return null;
        }

        public double? GetDouble(string name)
        {
            object value;
            data.TryGetValue(name, out value);
            if (value is double)
            {
                return (double)value;
            }
            if (value is long)
            {
                return (long)value;
            }
            if (value is int)
            {
                return (int)value;
            }
            return null;
        }

        public GSData GetGSData(string name)
        {
            object value;
            data.TryGetValue(name, out value);
            if (value is GSData)
            {
                return (GSData)value;
            }
            if (value is IDictionary<string, object>)
            {
                return new GSData((IDictionary<string, object>)value);
            }
            return null;
        }

        // JSON plumbing of the stand-in: numbers read back as double, objects as Dictionary<string, object>,
        // arrays as List<object>, as the SDK's parser gives them.
        internal static string ToJson(GSData value)
        {
            JsonWriterOptions options = new JsonWriterOptions();
            options.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
                {
                    WriteValue(writer, value);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        internal static GSData FromJson(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return new GSData((IDictionary<string, object>)ReadValue(document.RootElement));
            }
        }

        static void WriteValue(Utf8JsonWriter writer, object value)
        {
            if (value is GSData)
            {
                value = ((GSData)value).data;
            }
            if (value == null)
            {
                writer.WriteNullValue();
            }
            else if (value is string)
            {
                writer.WriteStringValue((string)value);
            }
            else if (value is bool)
            {
                writer.WriteBooleanValue((bool)value);
            }
            else if (value is double || value is float)
            {
                writer.WriteNumberValue(Convert.ToDouble(value));
            }
            else if (value is IDictionary<string, object>)
            {
                writer.WriteStartObject();
                foreach (KeyValuePair<string, object> pair in (IDictionary<string, object>)value)
                {
                    writer.WritePropertyName(pair.Key);
                    WriteValue(writer, pair.Value);
                }
                writer.WriteEndObject();
            }
            else if (value is IEnumerable)
            {
                writer.WriteStartArray();
                foreach (object item in (IEnumerable)value)
                {
                    WriteValue(writer, item);
                }
                writer.WriteEndArray();
            }
            else
            {
                writer.WriteNumberValue(Convert.ToInt64(value));
            }
        }

        static object ReadValue(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> obj = new Dictionary<string, object>();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        obj[property.Name] = ReadValue(property.Value);
                    }
                    return obj;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        list.Add(ReadValue(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
