/*
 * Base for Newtonsoft.Json converters that choose a concrete class from the JSON contents and then
 * let the serializer fill that instance.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tallarel.SecurityDashboard.RestApi.Serialization
{
    public abstract class BaseJsonConverter : JsonConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Buffering the input into a JObject lets Create inspect properties before anything is
            // built. The token must be a JSON object, or Load throws.
            var jsonObject = JObject.Load(reader);
            var target = Create(jsonObject);
            // A fresh reader over the buffered object is needed because Load has already consumed
            // the original reader. existingValue is ignored, so each call builds a new object.
            serializer.Populate(jsonObject.CreateReader(), target);
            return target;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Writing through this converter always throws, so it serves only for reading.
            throw new NotSupportedException();
        }

        protected abstract object Create(JObject jsonObject);
    }
}
