/*
 * Generic base for read-only converters of polymorphic lists. ReadJson loads the JSON array, asks
 * the subclass's Create for an instance for each element, fills it and returns a List<T>. A JSON
 * null becomes an empty list rather than null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tallarel.Helpdesk.RestApi.Serialization
{
    public abstract class JsonArrayConverter<T> : JsonConverter where T : class
    {
        protected abstract object Create(JToken jsonObject);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value == null && reader.TokenType == JsonToken.Null)
            {
                return new List<T>();
            }
            
            JArray jarray = JArray.Load(reader);

            // Each element gets its own reader, so Populate sets only that element's properties on
            // its own instance, and list order follows the array.
            return jarray.Select(jToken =>
            {
                T viewCondition = Create(jToken.Value<JToken>()) as T;
                serializer.Populate(jToken.CreateReader(), viewCondition);
                return viewCondition;
            }
            ).ToList();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            
            throw new NotSupportedException();
        }
    }
}
