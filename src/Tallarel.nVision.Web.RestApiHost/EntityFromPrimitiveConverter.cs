/*
 * Lets a JSON value for an entity type arrive either as the full object or as a string id.
 * CanConvert answers false, so the converter runs only where CustomContractResolver attaches it,
 * on an entity property or as the item converter of an entity collection. A string token is turned
 * into an entity by an IEntityFromPrimitiveConverter<T> that the resolver callback finds for the
 * target type; any other token is deserialized normally.
 */
using System;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.RestApi.Extensions;
using Tallarel.nVision.Web.RestApi.Serialization.ToEntityConverters;
using Tallarel.nVision.Web.RestApiHost.Extensions;
using Newtonsoft.Json;

namespace Tallarel.nVision.Web.RestApiHost
{
    public class EntityFromPrimitiveConverter : JsonConverter
    {
        /// <summary>
        /// Given a converter type, returns that component or null; CustomContractResolver passes
        /// its ResolveConverter, which returns null when the container has no such component.
        /// </summary>
        private readonly Func<Type, object> _resolveConverter;

        public EntityFromPrimitiveConverter(Func<Type, object> resolveConverter)
        {
            _resolveConverter = resolveConverter;
        }

        /// <summary>
        /// Any type assignable to IEntity counts, including interfaces and abstract types that
        /// implement it.
        /// </summary>
        public static bool IsEntity(Type t)
        {
            return typeof(IEntity).IsAssignableFrom(t);
        }
        public override bool CanConvert(Type objectType)
        {
            // False keeps the serializer from choosing this converter by type; it acts only when
            // set directly on a property or as an item converter.
            return false;
        }
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Only a string token is read as an id; a numeric id such as 42 is not a string token,
            // so it goes the entity route and is deserialized as the entity type.
            var isString = reader.TokenType == JsonToken.String;
            if (!isString)
            {
                return ReadAsEntity(reader, objectType, serializer);
            }

            return ReadAsId(reader, objectType, serializer);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Writing hands the value back to the serializer, so entities are always written in
            // full, never reduced to an id.
            serializer.Serialize(writer, value);

        }
        private object ReadAsEntity(JsonReader reader, Type objectType, JsonSerializer serializer)
        {
            return serializer.Deserialize(reader, objectType);
        }
        private object ReadAsId(JsonReader reader, Type objectType, JsonSerializer serializer)
        {
            // For a target type Customer this builds IEntityFromPrimitiveConverter<Customer>, the
            // service looked up through the callback.
            var converterType = typeof(IEntityFromPrimitiveConverter<>).MakeGenericType(objectType);
            var converter = (IEntityFromPrimitiveConverter)_resolveConverter(converterType);
            if (converter == null)
            {
                // A null from the callback means nothing is registered for the type, so reading an
                // id for it fails with the type named in the message.
                throw new InvalidOperationException("FromPrimitiveConverter not found for type : " + objectType);
            }

            // The resolved converter reads the current string token itself and returns the entity.
            return converter.ConvertToObject(reader, serializer);
        }
    }
}
