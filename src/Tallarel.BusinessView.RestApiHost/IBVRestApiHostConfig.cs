/*
 * Declares host settings: HTTP host, port, scheme and REST API path.
 */
namespace Tallarel.BusinessView.RestApiHost
{
    public interface IBVRestApiHostConfig
    {
        string HttpHost { get; }

        int HttpPort { get; }

        string HttpScheme { get; }

        string RestApiPath { get; }
    }
}
