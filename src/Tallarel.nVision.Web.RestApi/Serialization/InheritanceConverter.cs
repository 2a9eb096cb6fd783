using System;
using System.Linq;
using System.Reflection;
using NJsonSchema.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Tallarel.nVision.Web.RestApi.Serialization
{
    /// <summary>
    /// Reads a base type marked with [JsonInheritanceConverter] as the subtype that its
    /// [JsonInheritance] attributes map to the discriminator value, for the Newtonsoft formatter of
    /// the Web API hosts. Writing is left to the runtime type.
    /// </summary>
    public class InheritanceConverter : JsonConverter
    {
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            return objectType.GetCustomAttribute<JsonInheritanceConverterAttribute>(false) != null;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var jObject = JObject.Load(reader);
            var discriminatorName = objectType.GetCustomAttribute<JsonInheritanceConverterAttribute>(false).DiscriminatorName;
            var discriminator = jObject.GetValue(discriminatorName, StringComparison.OrdinalIgnoreCase)?.ToString();

            var subtype = objectType.GetCustomAttributes<JsonInheritanceAttribute>(false)
                .FirstOrDefault(a => a.Key == discriminator)?.Type;
            if (subtype == null && (discriminator != null || objectType.IsAbstract))
            {
                throw new JsonSerializationException($"Unknown {discriminatorName} '{discriminator}' of {objectType.Name}");
            }

            // Populate instead of Deserialize, so this converter is not chosen again for the subtype.
            var contract = (JsonObjectContract)serializer.ContractResolver.ResolveContract(subtype ?? objectType);
            var model = contract.DefaultCreator();
            serializer.Populate(jObject.CreateReader(), model);
            return model;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
