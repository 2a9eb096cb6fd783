/*
 * Converts DateTime values to and from JSON strings, mapping DateTime.MinValue to an empty string
 * and back, so an unset date survives a round trip. Writing converts the value to UTC before
 * emitting an ISO 8601 round-trip string.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Common.App.Extensions;

namespace Tallarel.nVisionDotNet.Common.Api.JsonConverters;

public class JsonDateTimeConverter : JsonConverter<DateTime>
{
    public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var text = reader.GetString();

        if (string.IsNullOrEmpty(text))
        {
            return DateTime.MinValue;
        }

        // A trailing Z makes the text parse as UTC and stay UTC; text without it is taken as local
        // time.
        var dateTimeStyles = text.EndsWith("Z") ? DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal : DateTimeStyles.AssumeLocal;

        // Unparsable text also becomes MinValue instead of throwing.
        return DateTime.TryParse(text, DateTimeFormatInfo.InvariantInfo, dateTimeStyles, out var result)
            ? result
            : DateTime.MinValue;
    }

    public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
    {
        if (value == DateTime.MinValue)
        {
            writer.WriteStringValue(string.Empty);
            return;
        }

        writer.WriteStringValue(ToIsoStringAsUtc(value));
    }

    public static string ToIsoString(DateTime dateTime)
    {
        return dateTime.ToString("O");
    }

    public static string ToIsoStringAsUtc(DateTime dateTime)
    {
        return ToIsoString(dateTime.ToUtc());
    }
}
