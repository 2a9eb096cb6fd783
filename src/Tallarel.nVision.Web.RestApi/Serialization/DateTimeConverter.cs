/*
 * Json.NET converter for DateTime and DateTime?: writes values through ToIsoStringAsUtc and reads
 * them from date tokens or from strings parsed by DateTime.TryParse.
 */
using System;

using Tallarel.DateTimeEx;

using Newtonsoft.Json;

namespace Tallarel.nVision.Web.RestApi.Serialization
{
    public class DateTimeConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(((DateTime)value).ToIsoStringAsUtc());
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Null is accepted only for DateTime?; a null token for plain DateTime reaches the
            // String-expected exception below.
            if (reader.TokenType == JsonToken.Null && objectType == typeof(DateTime?))
            {
                return null;
            }

            // Occurs when the reader's own date parsing has already turned the string into a date.
            if (reader.TokenType == JsonToken.Date)
            {
                return reader.Value;
            }

            if (reader.TokenType != JsonToken.String)
            {
                throw new JsonSerializationException(string.Format("Unexpected token parsing date. Expected String, got {0}.", reader.TokenType));
            }

            string dateTimeRepresentation = reader.Value.ToString();
            DateTime parsedDateTime;
            // TryParse uses the current culture, so ambiguous day/month strings can read
            // differently on hosts with other regional settings.
            if (DateTime.TryParse(dateTimeRepresentation, out parsedDateTime))
            {
                return parsedDateTime;
            }

            throw new JsonSerializationException(string.Format("Unexpected parsing date. Expected String format: '{0}'.", dateTimeRepresentation));
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(DateTime) || objectType == typeof(DateTime?);
        }
    }
}
