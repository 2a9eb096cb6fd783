/*
 * Runs a Courier server over a transport server. Listen subscribes to new transport connections,
 * starts listening and starts a background thread that pings each tracked connection every ping
 * interval until Stop sets the stopping event. Each new transport connection is wrapped in a
 * ServerConnection and a RemoteClient. The connection is tracked at once, but the client only once
 * its handshake completes, and both are dropped when it disconnects. Stop unsubscribes, closes
 * every tracked connection and disposes the transport server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Tallarel.Courier.Extensions;
using Tallarel.Courier.Internals.Connections;
using Tallarel.Courier.Transports;

namespace Tallarel.Courier
{
    /// <summary>
    /// Accepts Courier clients on the transport server. A client counts among Clients from its
    /// handshake until its connection ends; a thread pings every connection and closes the silent
    /// ones.
    /// </summary>
    public class Server : IServer
    {
        private readonly ITransportServer _transportServer;
        private readonly ICourierServerConfig _config;
        private readonly ICourierLogger _logger;
        private readonly IMethodInvoker _methodInvoker;
        /// <summary>
        /// Holds each connection from acceptance until its Disconnected event, whether or not it
        /// has finished its handshake; the ping thread walks this set.
        /// </summary>
        private readonly SafeCollection<ServerConnection> _connections = new SafeCollection<ServerConnection>();
        /// <summary>
        /// Holds only handshaked clients, and Clients hands out this collection itself.
        /// </summary>
        private readonly SafeCollection<RemoteClient> _clients = new SafeCollection<RemoteClient>();
        /// <summary>
        /// Stop sets this event to end the ping loop, and Listen resets it so that a restarted
        /// server pings again.
        /// </summary>
        private readonly ManualResetEvent _stopping = new ManualResetEvent(false);
        private Thread _pingThread;

        public Server(ITransportServer transportServer, ICourierServerConfig config, ICourierLogger logger, IMethodInvoker methodInvoker)
        {
            _transportServer = transportServer;
            _config = config;
            _logger = logger;
            _methodInvoker = methodInvoker;
        }

        public event EventHandler<ClientDisconnectedEventArgs> ClientDisconnected;

        public event EventHandler<NewClientConnectedEventArgs> NewClientConnected;

        public IEnumerable<RemoteClient> Clients => _clients;

        public bool IsDisposed { get; private set; }

        public bool IsRunning { get; private set; }

        public void Start()
        {
            Listen();
        }

        public void Listen(X509Certificate2 certificate = null)
        {
            _transportServer.NewConnection += OnNewConnection;
            _transportServer.Listen(certificate);
            IsRunning = true;

            // The event is reset before the thread starts, since an event left set by an earlier
            // Stop would end the new ping loop at once.
            _stopping.Reset();
            _pingThread = new Thread(PingConnections) { IsBackground = true, Name = "Courier server ping" };
            _pingThread.Start();
        }

        /// <summary>
        /// Closes every connection and the transport server; the returned ping thread ends shortly
        /// after.
        /// </summary>
        public IEnumerable<Thread> Stop()
        {
            // When the server is not running, no thread is returned, so a second Stop, or a
            // Dispose after Stop, does nothing more.
            if (!IsRunning)
            {
                return Enumerable.Empty<Thread>();
            }

            IsRunning = false;
            _stopping.Set();
            _transportServer.NewConnection -= OnNewConnection;
            // A copy is walked, since each connection's Disconnected handler removes it from
            // _connections.
            foreach (var connection in _connections.ToList())
            {
                connection.Close();
            }

            _transportServer.Dispose();
            // The caller can join this thread; it ends once its wait sees the stopping event.
            return new[] { _pingThread };
        }

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }

            Stop();
            IsDisposed = true;
        }

        private void OnNewConnection(object sender, NewConnectionEventArgs args)
        {
            var connection = new ServerConnection(args.TransportConnection, _logger, _config, _methodInvoker);
            var client = new RemoteClient(connection);
            _connections.Add(connection);

            connection.Handshaked += (s, e) =>
            {
                _clients.Add(client);
                NewClientConnected.Raise(this, new NewClientConnectedEventArgs { RemoteClient = client });
            };
            connection.Disconnected += (s, e) =>
            {
                _connections.Remove(connection);
                // ClientDisconnected fires only for clients that completed the handshake, because
                // only those were ever added to _clients.
                if (_clients.RemoveAll(c => c == client) > 0)
                {
                    ClientDisconnected.Raise(this, new ClientDisconnectedEventArgs { RemoteClient = client });
                }
            };
        }

        private void PingConnections()
        {
            // WaitOne returns false when the interval passes without a Stop. The loop therefore
            // pings once per PingInterval and ends as soon as _stopping is set.
            while (!_stopping.WaitOne(_config.PingInterval))
            {
                foreach (var connection in _connections.ToList())
                {
                    connection.Ping(_config.PingTimeout);
                }
            }
        }
    }
}
