/*
 * Wraps Newtonsoft.Json serialization so every call logs serializer errors through LogUtils.
 * ParserResponse turns any text into a response object without throwing, and it always records the
 * raw text. A dictionary converter writes a Dictionary as a JSON array of key/value pairs and
 * reads that form back.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace ObvaLor
{
    public static class JsonUtil
    {
        public static string ToJson(object data)
        {
            // Each call builds new settings whose only change is the error trace writer; defaults
            // apply otherwise.
            JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings();
            jsonSerializerSettings.TraceWriter = new JsonErrorLog();
            return JsonConvert.SerializeObject(data, jsonSerializerSettings);
        }

        public static T FromJson<T>(string json)
        {
            JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings();
            jsonSerializerSettings.TraceWriter = new JsonErrorLog();
            return JsonConvert.DeserializeObject<T>(json, jsonSerializerSettings);
        }


        public static object FromJson(string json, Type type)
        {
            JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings();
            jsonSerializerSettings.TraceWriter = new JsonErrorLog();
            return JsonConvert.DeserializeObject(json, type, jsonSerializerSettings);
        }

        public static object FromJson(string json)
        {
            JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings();
            jsonSerializerSettings.TraceWriter = new JsonErrorLog();
            return JsonConvert.DeserializeObject(json, jsonSerializerSettings);
        }

        public static T ParserResponse<T>(string text) where T : BaseResponse
        {
            T response = default(T);
            try
            {
                // When deserializing yields null, as for the JSON literal null, a default instance
                // replaces it. Callers can therefore read fields without a null check.
                response = JsonUtil.FromJson<T>(text) ?? Activator.CreateInstance<T>();
            }
            catch (Exception ex)
            {
                // Any deserialization exception also yields a default instance. T therefore needs
                // a public parameterless constructor, or Activator.CreateInstance throws here.
                response = Activator.CreateInstance<T>();
                LogUtils.Log("ParserResponse Error:" + ex.Message);
            }
            // The raw text is kept on every result, including fallback instances, so the original
            // reply can still be inspected.
            response.responseText = text;
            return response;
        }
    }

    public class JsonErrorLog : ITraceWriter
    {
        /// <summary>
        /// Newtonsoft passes only Error-level trace messages to this writer.
        /// </summary>
        public TraceLevel LevelFilter => TraceLevel.Error;
        public void Trace(TraceLevel level, string message, Exception ex)
        {
            // These messages go through LogUtils.LogError, so they appear only when showLog is
            // enabled.
            LogUtils.LogError(string.Format("[{0}]{1}", level, message), null);
        }
    }

    public class CustomDictionaryConverter<TKey, TValue> : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Matches only the exact Dictionary type, not derived types.
            return objectType == typeof(Dictionary<TKey, TValue>);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Writes the dictionary as a list of pairs, for example a dictionary with key "a" and
            // value 1 becomes [{"Key":"a","Value":1}].
            serializer.Serialize(writer, ((Dictionary<TKey, TValue>)value).ToList());
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;
            // Reads the pair-array form written above.
            var objPair = serializer.Deserialize<KeyValuePair<TKey, TValue>[]>(reader);
            // A key that appears twice in the array makes ToDictionary throw.
            return objPair.ToDictionary(kv => kv.Key, kv => kv.Value);
        }
    }
}
