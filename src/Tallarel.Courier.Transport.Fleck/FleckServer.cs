/*
 * Starts a Fleck WebSocket server on the configured endpoint and announces each accepted socket
 * through NewConnection, wrapped in a FleckConnection. The server object exists only once Listen
 * has run, which is why Dispose checks for it. An optional certificate is attached before the
 * server starts.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Tallarel.Courier.Extensions;
using Tallarel.Courier.Transports;
using Fleck;

namespace Tallarel.Courier.Transport.Fleck
{
    public class FleckServer: ITransportServer, IDisposable
    {
        private readonly ICourierServerConfig           _config;
        private readonly ICourierLogger                 _logger;
        private          WebSocketServer                _server;
        public  event    EventHandler<NewConnectionEventArgs>  NewConnection;

        public FleckServer(ICourierServerConfig config, ICourierLogger logger)
        {
            _config              = config;
            _logger              = logger;
        }

        public void Dispose()
        {
            // If Dispose runs before Listen, _server is still null and nothing is released.
            if (_server != null)
            {
                _server.Dispose();
            }
        }

        public void Listen(X509Certificate2 certificate = null)
        {
            string endpoint = EndpointHelper.Normalize(_config.Endpoint);

            _server = new WebSocketServer(endpoint, true);

            // The certificate is assigned before Start, so it is already in place when the server
            // begins listening.
            if (certificate != null)
            {
                _server.Certificate = certificate;
                _logger.Info($"Server using cert: [{certificate.FriendlyName}]");
            }

            // Each accepted socket gets its own FleckConnection, and every connection shares this
            // server's logger.
            _server.Start(socket => NewConnection.Raise(this, new NewConnectionEventArgs
            {
                TransportConnection = new FleckConnection(socket, _logger)
            }));
        }
    }
}
