using Castle.DynamicProxy;
using Tallarel.Courier.Internals.Connections;
using Tallarel.Courier.Internals.Rpc;

namespace Tallarel.Courier
{
    /// <summary>
    /// A client connected to the server. Its interceptor turns each call on a proxied module
    /// interface into a call on this client.
    /// </summary>
    public class RemoteClient
    {
        private readonly ServerConnection _connection;

        internal RemoteClient(ServerConnection connection)
        {
            _connection = connection;
            AsInterceptor = new MethodInvocationInterceptor(connection);
        }

        public IInterceptor AsInterceptor { get; }

        public string ClientType => _connection.ClientType;

        public string ClientVersion => _connection.ClientVersion;

        public ConnectionState State => _connection.State;

        public void Close()
        {
            _connection.Close();
        }
    }
}
