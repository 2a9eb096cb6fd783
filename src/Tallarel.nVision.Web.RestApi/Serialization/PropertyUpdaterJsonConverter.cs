using System;
using Newtonsoft.Json;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.nVision.Web.RestApi.Serialization
{
    /// <summary>
    /// Reads a PropertyUpdater of T from the plain JSON value of T: a property present in the body,
    /// null included, becomes an update; an absent one keeps the default, which means "keep".
    /// </summary>
    public class PropertyUpdaterJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(PropertyUpdater<>);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var value = serializer.Deserialize(reader, objectType.GetGenericArguments()[0]);
            return Activator.CreateInstance(objectType, true, value);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value.GetType().GetProperty("NewValue").GetValue(value));
        }
    }
}
