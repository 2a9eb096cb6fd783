/*
 * Runs the Courier host and a WebSocket client in one process over loopback and checks calls in
 * both directions. CourierLoopback builds a Windsor container with the host installer and one
 * Config that serves both host and client. It starts the host, then connects a client that xUnit
 * shares across all tests of CourierServerClientTests. Tests call the host's IServerSideModule
 * through the client and call the client's ClientSideModule through a container proxy. They also
 * check that a second connection is closed, that remote exceptions return as InvokeErrorException,
 * and that a slow call times out without breaking later calls.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Tallarel.Core.App;
using Tallarel.Core.App.Service.Utils.Log;
using Tallarel.Core.Domain.Interface.Courier;
using Tallarel.Courier;
using Tallarel.Courier.Container;
using Tallarel.Courier.Exceptions;
using Tallarel.Courier.Transport.WsSharp;
using Tallarel.Courier.Transports;
using Tallarel.nVision.Web.CourierApiHost;
using Tallarel.nVision.Web.Diagnostics;
using Tallarel.nVision.Web.DomainCore.Logging;
using Xunit;
using CourierApiHostInstaller = Tallarel.nVision.Web.CourierApiHost.Installer;

namespace Tallarel.nVision.Web.Tests.Courier
{
    /// <summary>
    /// Contract the client calls remotely on the host; Fail and Wait exist to drive error
    /// propagation and the RPC timeout in the tests below.
    /// </summary>
    public interface IServerSideModule
    {
        int Add(int a, int b);

        void Fail(string reason);

        void Wait(int milliseconds);
    }

    /// <summary>
    /// Contract of the module the client serves; the host side reaches it through the proxy
    /// registered with RegisterCourierModule in the fixture.
    /// </summary>
    public interface IClientSideModule
    {
        string Greet(string name);
    }

    /// <summary>
    /// Fail throws so the exception travels back to the remote caller, and Wait blocks the serving
    /// call long enough to outlast the 3000 ms RPC timeout.
    /// </summary>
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
    /// The service's Courier host (Tallarel.nVision.Web.CourierApiHost) in a Windsor container, with a remote module registered as
    /// the service registers them, and a Courier client on the WebSocketSharp transport connected to
    /// it over loopback.
    /// </summary>
    public sealed class CourierLoopback : IDisposable
    {
        /// <summary>
        /// The host is started before ConnectClient runs, and the container factory is set before
        /// the first CourierHub.CreateClient call, so the client is built with it.
        /// </summary>
        public CourierLoopback()
        {
            // Binding port 0 lets the OS pick a free loopback port; the listener is stopped right
            // away so the host can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var endpoint = $"ws://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
            listener.Stop();
            // One Config instance is both host and client config, so both sides see the same
            // endpoint and the same 3000 ms RPC timeout.
            var config = new Config { Endpoint = endpoint };

            Container = new WindsorContainer();
            Container.Register(
                Component.For<IWindsorContainer>().Instance(Container),
                Component.For<ICourierApiHostConfig>().Instance(config),
                Component.For<ICourierInterceptorLogger>().ImplementedBy<NullCourierInterceptorLogger>(),
                Component.For<ILoggerFactory>().ImplementedBy<NLogLoggerFactory>());
            Container.Install(new CourierApiHostInstaller());
            // Registering IClientSideModule makes the container hand out a proxy whose calls run
            // on the connected client, which the second and third tests rely on.
            Container.RegisterCourierModule<IClientSideModule>();
            // Host.Start opens the endpoint that ConnectClient then connects to.
            Host = Container.Resolve<ICourierApiInterceptor>();
            Host.Start();

            CourierHub.SetContainerFactory(() => new DefaultServiceProvider());
            _config = config;
            Client = ConnectClient();
        }

        private readonly Config _config;

        public WindsorContainer Container { get; }

        public ICourierApiInterceptor Host { get; }

        public Client Client { get; }

        /// <summary>
        /// Each call creates and connects a new client on the same endpoint; callers other than the
        /// constructor dispose it themselves, as the second-client test does with using.
        /// </summary>
        public Client ConnectClient()
        {
            // The client gets the WebSocketSharp transport and the shared Config as its
            // ICourierClientConfig, which supplies its endpoint and timeouts.
            var client = CourierHub.CreateClient(x => x
                .Register<ITransportClientConnection, WsSharpClient>()
                .Register<ICourierClientConfig>(_ => _config));
            client.Connect();
            return client;
        }

        /// <summary>
        /// Tears down in reverse order of setup: the client closes its connection before the host
        /// stops, then the container goes.
        /// </summary>
        public void Dispose()
        {
            Client.Dispose();
            Host.Stop();
            Container.Dispose();
        }

        /// <summary>
        /// Implements both config interfaces so host and client read the same values;
        /// CourierApiEndpoint returns Endpoint and CourierApiRpcTimeout returns RpcTimeout.
        /// </summary>
        private class Config : ICourierApiHostConfig, ICourierClientConfig
        {
            public string Endpoint { get; set; }

            public string CourierApiEndpoint => Endpoint;

            public int CourierApiPingInterval => 200;

            public int CourierApiPingTimeout => 5000;

            public int CourierApiRpcTimeout => RpcTimeout;

            /// <summary>
            /// 3000 ms is below the 6000 ms Wait in CallWithoutResultWithinTheRpcTimeoutFails,
            /// which is what makes that call time out.
            /// </summary>
            public int RpcTimeout => 3000;

            public int ConnectionTimeout => 5000;
        }
    }

    /// <summary>
    /// xUnit creates one CourierLoopback for all tests in this class and disposes it after the last
    /// one, so the tests share the host, the container and the connected client.
    /// </summary>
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
            // ServerSideModule on the host computes 2 + 3, and the 5 comes back through the
            // transport.
            Assert.Equal(5, _loopback.Client.RemoteModule<IServerSideModule>().Add(2, 3));
        }

        [Fact]
        public void ServiceCallsTheConnectedClientsModuleThroughTheCourierHost()
        {
            // The resolved IClientSideModule is the fixture's proxy, so Greet runs
            // ClientSideModule on the connected client and returns "Hello " plus the name.
            var module = _loopback.Container.Resolve<IClientSideModule>();

            Assert.Equal("Hello nVision", module.Greet("nVision"));
        }

        [Fact]
        public void HostClosesASecondClientAndKeepsServingTheFirst()
        {
            // The host is expected to drop a second connection within 15 s while keeping the
            // first.
            using (var second = _loopback.ConnectClient())
            {
                Assert.True(SpinWait.SpinUntil(() => second.State == ConnectionState.Disconnected, 15000));
            }

            // The first client still answers after the second one closed, so the host kept serving
            // it.
            Assert.Equal("Hello again", _loopback.Container.Resolve<IClientSideModule>().Greet("again"));
        }

        [Fact]
        public void ExceptionOfTheRemoteModuleReachesTheCaller()
        {
            // The InvalidOperationException thrown by Fail on the host arrives as
            // InvokeErrorException; its Message carries the reason, and RpcFullException names the
            // original exception type.
            var error = Assert.Throws<InvokeErrorException>(() => _loopback.Client.RemoteModule<IServerSideModule>().Fail("no such ticket"));

            Assert.Contains("no such ticket", error.Message);
            Assert.Contains(nameof(InvalidOperationException), error.RpcFullException);
        }

        [Fact]
        public void CallWithoutResultWithinTheRpcTimeoutFails()
        {
            var module = _loopback.Client.RemoteModule<IServerSideModule>();

            // Wait(6000) runs past the 3000 ms RpcTimeout, so the caller gets
            // CallTimeoutException; the Add call right after shows the connection still works.
            Assert.Throws<CallTimeoutException>(() => module.Wait(6000));
            Assert.Equal(7, module.Add(3, 4));
        }
    }
}
