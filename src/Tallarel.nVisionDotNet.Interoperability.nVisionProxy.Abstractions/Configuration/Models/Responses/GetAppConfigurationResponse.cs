/*
 * Holds application settings as string keys and values; the dictionary must be assigned at
 * creation but can be replaced later.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses;

public class GetAppConfigurationResponse
{
    public required Dictionary<string, string> AppSettings { get; set; }
}
