using System;

namespace Tallarel.Courier.Transports
{
    public static class EndpointHelper
    {
        /// <summary>
        /// Turns a configured endpoint into the form a WebSocket listener takes: an http(s) scheme
        /// becomes ws(s), and a wildcard host (* or +) becomes 0.0.0.0 and localhost 127.0.0.1,
        /// since the listener needs an IP address. For example "http://*:3591/" gives
        /// "ws://0.0.0.0:3591/".
        /// </summary>
        public static string Normalize(string endpoint)
        {
            var builder = new UriBuilder(endpoint.Replace("://*", "://0.0.0.0").Replace("://+", "://0.0.0.0"));
            if (builder.Scheme == Uri.UriSchemeHttp)
            {
                builder.Scheme = "ws";
            }
            else if (builder.Scheme == Uri.UriSchemeHttps)
            {
                builder.Scheme = "wss";
            }

            if (string.Equals(builder.Host, "localhost", StringComparison.OrdinalIgnoreCase))
            {
                builder.Host = "127.0.0.1";
            }

            return builder.Uri.ToString();
        }
    }
}
