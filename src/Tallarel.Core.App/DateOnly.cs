/*
 * A date-only value type that drops the time of day. It serializes through a nested Json.NET
 * converter, written as invariant-culture yyyy-MM-dd text and read back from either a DateTime
 * token or that text.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Tallarel.Core.App
{
    /// <summary>
    /// A calendar date without a time of day, written to JSON as "yyyy-MM-dd".
    /// </summary>
    [JsonConverter(typeof(DateOnlyJsonConverter))]
    public readonly struct DateOnly
    {
        private const string Format = "yyyy-MM-dd";

        private readonly DateTime _date;

        private DateOnly(DateTime date)
        {
            // Truncated to midnight here, so every path into the struct holds only the date and
            // the time of day never reaches ToString.
            _date = date.Date;
        }

        /// <summary>
        /// Keeps the date part only.
        /// </summary>
        public static explicit operator DateOnly(DateTime dateTime) => new DateOnly(dateTime);

        public override string ToString() => _date.ToString(Format, CultureInfo.InvariantCulture);

        private class DateOnlyJsonConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => objectType == typeof(DateOnly);

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                // value.ToString() resolves to DateOnly's override, giving the yyyy-MM-dd text.
                writer.WriteValue(value.ToString());
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null)
                {
                    return null;
                }

                // Json.NET may already have parsed the token into a DateTime when its date parsing
                // is on; otherwise the string must match yyyy-MM-dd exactly, or ParseExact throws.
                return reader.Value is DateTime dateTime
                    ? new DateOnly(dateTime)
                    : new DateOnly(DateTime.ParseExact((string)reader.Value, Format, CultureInfo.InvariantCulture));
            }
        }
    }
}
