/*
 * Declares the settings the host reads: endpoint, RPC timeout, ping interval and the transport
 * that CreateServer registers.
 */
namespace Tallarel.Helpdesk.CourierApiHost
{
    public enum CourierServerTransportType
    {
        Fleck,
        WebSocketSharp
    }

    public interface ICourierApiHostConfig
    {
        string CourierApiEndpoint { get; }
        int CourierApiRpcTimeout { get; }
        int CourierApiPingInterval { get; }

        CourierServerTransportType ServerTransportType { get; }
    }
}
