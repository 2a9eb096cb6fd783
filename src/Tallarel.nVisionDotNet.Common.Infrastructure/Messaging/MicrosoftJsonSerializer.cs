using System.Text.Json;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging;

/// <summary>
/// Plain System.Text.Json with the web defaults, for values that need no type discriminator.
/// </summary>
public static class MicrosoftJsonSerializer
{
    private static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web);

    public static string Serialize(object? value) => JsonSerializer.Serialize(value, Options);
}
