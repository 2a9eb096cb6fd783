/*
 * Json.NET converter that accepts an entity either as a full JSON value or as a string. ReadJson
 * inspects the current token: a string goes to the primitive converter resolved for the target
 * type, and anything else is deserialized normally. Writing serializes the value as is.
 */
using System;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.RestApi.Serialization.ToEntityConverters;
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.RestApi.Serialization.Newtonsoft.Converters
{
    public class EntityFromPrimitiveConverter : JsonConverter
    {
        private readonly Func<Type, object> _resolveConverter;

        public EntityFromPrimitiveConverter(Func<Type, object> resolveConverter)
        {
            _resolveConverter = resolveConverter;
        }

        public override bool CanConvert(Type objectType)
        {
            // Returning false keeps the serializer from picking this converter out of its
            // converter list, so it takes effect only where it is attached explicitly.
            return false;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jsonType = reader.TokenType;
            if (jsonType != JsonToken.String)
                return ReadAsEntity(reader, objectType, serializer);

            return ReadAsId(reader, objectType, serializer);
        }

        private object ReadAsEntity(JsonReader reader, Type objectType, JsonSerializer serializer)
        {
            return serializer.Deserialize(reader, objectType);
        }

        private object ReadAsId(JsonReader reader, Type objectType, JsonSerializer serializer)
        {
            var converterType = typeof(IEntityFromPrimitiveConverter<>).MakeGenericType(objectType);
            var converter = (IEntityFromPrimitiveConverter)_resolveConverter(converterType);

            // A null from the resolver means no converter is available for the type, and it is
            // reported with the type's name.
            if (converter == null)
                throw new InvalidOperationException("FromPrimitiveConverter not found for type : " + objectType);

            return converter.ConverToObject(reader, serializer);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }

        public static bool IsEntity(Type t)
        {
            return typeof(IEntity).IsAssignableFrom(t);
        }
    }
}
