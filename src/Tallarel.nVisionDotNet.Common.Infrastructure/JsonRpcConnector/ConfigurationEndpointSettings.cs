/*
 * Settings holding the required token for the configuration endpoint, nested in JsonRpcSettings.
 */
namespace Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;

public class ConfigurationEndpointSettings
{
    public required string Token { get; set; }
}
