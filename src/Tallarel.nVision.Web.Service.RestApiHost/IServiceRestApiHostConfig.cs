/*
 * Host settings from which the bootstrapper composes the REST API base URL.
 */
namespace Tallarel.nVision.Web.Service.RestApiHost
{
    public interface IServiceRestApiHostConfig
    {
        string HttpHost { get; }

        int HttpPort { get; }

        string HttpScheme { get; }

        string RestApiPath { get; }
    }
}
