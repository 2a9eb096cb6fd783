using System;
using System.Reflection;
using Castle.DynamicProxy;
using Tallarel.Courier.Extensions;
using Tallarel.Courier.Internals.Connections;
using Tallarel.Courier.Internals.Rpc;
using Tallarel.Courier.Transports;

namespace Tallarel.Courier
{
    /// <summary>
    /// Connects to a Courier server through the transport client, introduces itself with its type
    /// and version (by default the name and version of the program that runs it), and then calls
    /// the server's modules and answers the server's calls on its own.
    /// </summary>
    public class Client : IClient
    {
        private static readonly ProxyGenerator ProxyGenerator = new ProxyGenerator();

        private readonly ITransportClientConnection _transport;
        private readonly ICourierClientConfig _config;
        private readonly ICourierLogger _logger;
        private readonly IMethodInvoker _methodInvoker;
        private ClientConnection _connection;

        public Client(ITransportClientConnection transport, ICourierClientConfig config, ICourierLogger logger, IMethodInvoker methodInvoker)
        {
            _transport = transport;
            _config = config;
            _logger = logger;
            _methodInvoker = methodInvoker;

            var program = (Assembly.GetEntryAssembly() ?? typeof(Client).Assembly).GetName();
            ClientType = program.Name;
            ClientVersion = program.Version.ToString();
        }

        public event EventHandler Disconnected;

        public string ClientType { get; set; }

        public string ClientVersion { get; set; }

        public ConnectionState State => _connection?.State ?? ConnectionState.Disconnected;

        /// <summary>
        /// Opens the transport and makes the handshake; throws a ConnectionException when the
        /// server cannot be reached or refuses the client.
        /// </summary>
        public void Connect()
        {
            var connection = new ClientConnection(_transport, _logger, _config, _methodInvoker);
            _connection = connection;
            try
            {
                _transport.Connect();
                connection.Handshake(ClientType, ClientVersion, _config.ConnectionTimeout);
            }
            catch
            {
                connection.Close();
                throw;
            }

            connection.Disconnected += (sender, args) => Disconnected.Raise(this, EventArgs.Empty);
            _logger.Info($"Courier client connected to {_config.Endpoint}.");
        }

        /// <summary>
        /// A proxy whose calls run on the server's module that offers T.
        /// </summary>
        public T RemoteModule<T>() where T : class
        {
            return ProxyGenerator.CreateInterfaceProxyWithoutTarget<T>(new MethodInvocationInterceptor(_connection));
        }

        public void Close()
        {
            _connection?.Close();
        }

        public void Dispose()
        {
            Close();
        }
    }
}
