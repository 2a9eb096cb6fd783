/*
 * Exposes host, port, scheme and API path settings as read-only values.
 */
namespace Tallarel.Helpdesk.RestApiHost
{
    public interface IHDRestApiHostConfig
    {
        string HttpHost { get; }
        int HttpPort { get; }
        string HttpScheme { get; }
        string RestApiPath { get; }
    }
}
