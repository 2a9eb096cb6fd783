/*
 * Exposes the host's settings through ICourierServerConfig, reading each value from the injected
 * host config on every access rather than copying it at construction.
 */
using Tallarel.Courier;

namespace Tallarel.Helpdesk.CourierApiHost
{
    public class CourierServerConfig : ICourierServerConfig
    {
        private readonly ICourierApiHostConfig _config;

        public CourierServerConfig(ICourierApiHostConfig config)
        {
            _config = config;
        }

        public int RpcTimeout => _config.CourierApiRpcTimeout;
        public string Endpoint => _config.CourierApiEndpoint;
        public int PingInterval => _config.CourierApiPingInterval;
        public int PingTimeout => _config.CourierApiRpcTimeout;
    }
}
