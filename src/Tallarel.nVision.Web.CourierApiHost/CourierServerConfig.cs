/*
 * Adapts the host settings to the courier server's configuration: each property reads the matching
 * ICourierApiHostConfig value on every access, so the endpoint and the ping and RPC timeouts come
 * from one source.
 */
using Tallarel.Courier;

namespace Tallarel.nVision.Web.CourierApiHost
{
    /// <summary>
    /// This class is used to configure the courier server.
    /// </summary>
    public class CourierServerConfig : ICourierServerConfig
    {
        private readonly ICourierApiHostConfig _config;

        public CourierServerConfig(ICourierApiHostConfig config)
        {
            _config = config;
        }

        public string Endpoint => _config.CourierApiEndpoint;

        public int PingInterval => _config.CourierApiPingInterval;

        public int PingTimeout => _config.CourierApiPingTimeout;

        public int RpcTimeout => _config.CourierApiRpcTimeout;
    }
}
