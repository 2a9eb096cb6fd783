/*
 * Base for read-only converters that must see a JSON object before choosing its class. ReadJson
 * buffers the object, asks the subclass's Create for an empty instance, and lets the serializer
 * fill it.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tallarel.Helpdesk.RestApi.Serialization.Automation
{
    public abstract class JsonAutomationConverter : JsonConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The reader is forward-only, so the object is loaded once for Create to inspect and
            // then replayed through a new reader for Populate.
            JObject jsonObject = JObject.Load(reader);
            object target = Create(jsonObject);
            serializer.Populate(jsonObject.CreateReader(), target);
            return target;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        protected abstract object Create(JObject jsonObject);
    }
}
