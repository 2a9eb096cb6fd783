using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Castle.DynamicProxy;
using Tallarel.Courier;
using Tallarel.Courier.Exceptions;
using Tallarel.Courier.Transport.Fleck;
using Tallarel.Courier.Transport.WsSharp;
using Tallarel.Courier.Transports;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Courier
{
    public interface IServerSideModule
    {
        int Add(int a, int b);

        void Fail(string reason);

        void Wait(int milliseconds);
    }

    public interface IClientSideModule
    {
        string Greet(string name);
    }

    public class ServerSideModule : CourierModule, IServerSideModule
    {
        public int Add(int a, int b) => a + b;

        public void Fail(string reason) => throw new InvalidOperationException(reason);

        public void Wait(int milliseconds) => Thread.Sleep(milliseconds);
    }

    public class ClientSideModule : CourierModule, IClientSideModule
    {
        public string Greet(string name) => "Hello " + name;
    }

    /// <summary>
    /// A Courier server on the Fleck transport and a Courier client on the WebSocketSharp
    /// transport, connected over loopback.
    /// </summary>
    public sealed class CourierLoopback : IDisposable
    {
        public CourierLoopback()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var endpoint = $"ws://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
            listener.Stop();

            var config = new Config { Endpoint = endpoint };
            Server = CourierHub.CreateServer(x => x
                .Register<ITransportServer, FleckServer>()
                .Register<ICourierServerConfig>(_ => config));
            Server.Listen();

            Client = CourierHub.CreateClient(x => x
                .Register<ITransportClientConnection, WsSharpClient>()
                .Register<ICourierClientConfig>(_ => config));
            Client.Connect();
        }

        public Server Server { get; }

        public Client Client { get; }

        public void Dispose()
        {
            Client.Dispose();
            Server.Dispose();
        }

        private class Config : ICourierServerConfig, ICourierClientConfig
        {
            public string Endpoint { get; set; }

            public int RpcTimeout => 1000;

            public int PingInterval => 200;

            public int PingTimeout => 5000;

            public int ConnectionTimeout => 5000;
        }
    }

    public class CourierServerClientTests : IClassFixture<CourierLoopback>
    {
        private readonly CourierLoopback _loopback;

        public CourierServerClientTests(CourierLoopback loopback)
        {
            _loopback = loopback;
        }

        [Fact]
        public void ClientCallsTheServersModule()
        {
            Assert.Equal(5, _loopback.Client.RemoteModule<IServerSideModule>().Add(2, 3));
        }

        [Fact]
        public void ServerCallsTheConnectedClientsModuleThroughItsInterceptor()
        {
            var remoteClient = Assert.Single(_loopback.Server.Clients);
            Assert.Equal(ConnectionState.Connected, remoteClient.State);

            var module = new ProxyGenerator().CreateInterfaceProxyWithoutTarget<IClientSideModule>(remoteClient.AsInterceptor);

            Assert.Equal("Hello nVision", module.Greet("nVision"));
        }

        [Fact]
        public void ExceptionOfTheRemoteModuleReachesTheCaller()
        {
            var error = Assert.Throws<InvokeErrorException>(() => _loopback.Client.RemoteModule<IServerSideModule>().Fail("no such ticket"));

            Assert.Contains("no such ticket", error.Message);
            Assert.Contains(nameof(InvalidOperationException), error.RpcFullException);
        }

        [Fact]
        public void CallWithoutResultWithinTheRpcTimeoutFails()
        {
            var module = _loopback.Client.RemoteModule<IServerSideModule>();

            Assert.Throws<CallTimeoutException>(() => module.Wait(3000));
            Assert.Equal(7, module.Add(3, 4));
        }
    }
}
