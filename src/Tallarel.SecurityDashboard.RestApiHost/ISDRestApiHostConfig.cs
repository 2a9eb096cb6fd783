/*
 * Exposes the HTTP host, port, scheme and REST path for this API host.
 */
namespace Tallarel.SecurityDashboard.RestApiHost
{
    public interface ISDRestApiHostConfig
    {
        string HttpHost { get; }
        int HttpPort { get; }
        string HttpScheme { get; }
        string RestApiPath { get; }
    }
}
