/*
 * Converts report parameters, parameter snapshots, e-mail address lists and recipients to and from
 * JSON, all through the shared Default options. Each Deserialize method that takes a logger logs
 * any failure and then either rethrows or returns an empty result, depending on @throw.
 */
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.SavedValues;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;
using Microsoft.Extensions.Logging;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Tallarel.nVisionDotNet.Reporting.App.Extensions;

public static class JsonSerializeExtensions
{
    /// <summary>
    /// Null or empty input gives an empty array, while the JSON literal "null" gives null.
    /// </summary>
    public static ReportParameterDto[] DeserializeParameter(this string parametersJson, ILogger logger, bool @throw = true)
    {
        try
        {
            return string.IsNullOrEmpty(parametersJson)
                ? []
                : (JsonSerializer.Deserialize<ReportParameterDto[]>(parametersJson, Default));
        }
        catch (Exception ex)
        {
            logger?.LogWarning(ex, "Incorrect parametersJson: {parametersJson}", parametersJson);
            if (@throw)
            {
                throw;
            }
            return [];
        }
    }

    public static string SerializeParameter(this ReportParameterDto[] parameters) => JsonSerializer.Serialize(parameters, Default);

    /// <summary>
    /// Unlike DeserializeParameter, empty input gives null here, while a swallowed failure gives an
    /// empty array.
    /// </summary>
    public static ReportParameterSnapshot[] DeserializeParameterSnapshots(this string parametersJson, ILogger logger, bool @throw = true)
    {
        try
        {
            return string.IsNullOrEmpty(parametersJson)
                ? null
                : (JsonSerializer.Deserialize<ReportParameterSnapshot[]>(parametersJson, Default));
        }
        catch (Exception ex)
        {
            logger?.LogWarning(ex, "Incorrect parametersJson: {parametersJson}", parametersJson);
            if (@throw)
            {
                throw;
            }
            return [];
        }
    }

    public static string SerializeParameterSnapshots(this ReportParameterSnapshot[] parameters) => JsonSerializer.Serialize(parameters, Default);

    /// <summary>
    /// With no try block, malformed JSON throws. Empty input and the JSON literal "null" both give
    /// an empty collection.
    /// </summary>
    public static IReadOnlyCollection<string> DeserializeEmailAddresses(this string emailAddressesJson)
    {
        return string.IsNullOrEmpty(emailAddressesJson)
            ? (IReadOnlyCollection<string>)([])
            : (JsonSerializer.Deserialize<IReadOnlyCollection<string>>(emailAddressesJson, Default) ?? []);
    }

    /// <summary>
    /// An empty collection becomes null, which DeserializeEmailAddresses maps back to empty. A null
    /// collection throws on Count.
    /// </summary>
    public static string SerializeEmailAddresses(this IReadOnlyCollection<string> emailAddresses)
    {
        return emailAddresses.Count > 0
            ? JsonSerializer.Serialize(emailAddresses, Default)
            : null;
    }

    public static ReportRecipient DeserializeRecipient(this string recipientJson, ILogger logger, bool @throw = true)
    {
        try
        {
            return JsonSerializer.Deserialize<ReportRecipient>(recipientJson, Default);
        }
        catch (Exception ex)
        {
            logger?.LogWarning(ex, "Incorrect recipientJson: {recipientJson}", recipientJson);
            if (@throw)
            {
                throw;
            }
            return null;
        }
    }

    public static string SerializeRecipient(this ReportRecipient recipient) => JsonSerializer.Serialize(recipient, Default);

    /// <summary>
    /// Uses camelCase names and compact output, and writes enums as names rather than numbers.
    /// Changing these options changes how stored strings are read.
    /// </summary>
    public static JsonSerializerOptions Default { get; } = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        WriteIndented = false,
        Converters = { new JsonStringEnumConverter() },
    };
}
