/*
 * Forwards every call made on the courier API interface to the connected remote agent, and logs
 * each call's name and duration. Start builds a courier server on a Fleck transport, subscribes to
 * its connect and disconnect events and starts listening. Stop unsubscribes and returns the
 * threads from the server's stop. The server is shared state that the client lookup, both handlers
 * and IsRunning read. The connect handler closes any client beyond the first, so the lookup can
 * pick a single connected client.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Tallarel.Core.Domain.Interface.Courier;
using Tallarel.Courier;
using Tallarel.Courier.DI.Windsor;
using Tallarel.nVision.Web.DomainCore.Host;
using Tallarel.nVision.Web.Diagnostics;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.Threading;
using Castle.Core;
using Castle.DynamicProxy;
using Castle.Windsor;

namespace Tallarel.nVision.Web.CourierApiHost
{
    /// <summary>
    /// This class implements the Tallarel.Core.Domain.Interface.Courier.ICourierApiInterceptor. Each method called on this
    /// server will be executed by the nVisionCoreNG instance that will be connected. The application will always wait for
    /// nVisionCoreNG to be connected before any execution, else it will return an exception.
    /// </summary>
    public class CourierApiHost : HostDisposable, ICourierApiInterceptor
    {
        private readonly ICourierApiHostConfig _config;
        private readonly ICourierInterceptorLogger _courierInterceptorLogger;
        private readonly ILogger _logger;
        private Server _server;

        public event Action ClientDisconnected;
        public event Action NewClientConnected;

        public CourierApiHost(
            ICourierApiHostConfig config,
            IWindsorContainer container,
            ICourierInterceptorLogger courierInterceptorLogger,
            ILoggerFactory loggerFactory)
        {
            _config = config;
            _logger = loggerFactory.Get("CourierAPI");

            _courierInterceptorLogger = courierInterceptorLogger;

            // Set through a static call on CourierHub, so CourierHub builds its containers by
            // wrapping the Windsor container injected here.
            CourierHub.SetContainerFactory(() => new WindsorAdapter(container));
        }

        /// <summary>
        /// Resolves the one connected client. It throws NVisionNotConnected before Start; otherwise
        /// it looks once, then polls until a connected client appears or the 5000 wait limit
        /// passes, and throws if none did. SingleOrDefault throws if two clients are connected at
        /// once, which the connect handler avoids by closing extra ones.
        /// </summary>
        private RemoteClient NVisionRemoteClient
        {
            get
            {
                if (_server == null)
                {
                    throw new NVisionNotConnected();
                }

                var client = _server.Clients.SingleOrDefault(c => c.State == ConnectionState.Connected);
                if (client == null)
                {
                    AxSpinWait.SpinUntil(
                        () =>
                        {
                            client = _server.Clients.SingleOrDefault(c => c.State == ConnectionState.Connected);

                            return client != null;
                        }, 5000);
                    if (client == null)
                    {
                        throw new NVisionNotConnected();
                    }
                }

                return client;
            }
        }

        /// <param name="invocation">invocation on the API interface<see cref="ICourierApiInterceptor"/></param>
        /// <exception cref="NVisionNotConnected">only thrown if nVisionCoreNG isn't connected</exception>
        public void Intercept(IInvocation invocation)
        {
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            // Exceptions from the lookup or the remote call propagate from here, so a failed call
            // adds no log entry; the measured duration includes any wait for the client.
            NVisionRemoteClient.AsInterceptor.Intercept(invocation);

            stopWatch.Stop();
            // For a method Bar declared on IFoo the entry name is "IFoo.Bar"; a null declaring
            // type gives ".Bar".
            _courierInterceptorLogger.AddMethodCall(new CourierMethodCallLogEntry
            {
                Method = invocation.Method.DeclaringType?.Name + "." + invocation.Method.Name,
                Duration = stopWatch.Elapsed
            });
        }

        /// <summary>
        /// False until Start has created the server.
        /// </summary>
        public override bool IsRunning => _server?.IsRunning ?? false;

        /// <inheritdoc/>
        public override void Start()
        {
            // Handlers are attached before Listen so that no connection is missed.
            _server = CreateServer(_logger);
            _server.NewClientConnected += NewClientConnectedHandler;
            _server.ClientDisconnected += ClientDisconnectedHandler;
            _server.Listen(null);

            _logger.Info(GetType().Name + " listening on : " + _config.CourierApiEndpoint);
        }

        /// <inheritdoc/>
        public override System.Collections.Generic.IEnumerable<Thread> Stop()
        {
            // Start must have run first, since _server is only assigned there.
            _server.NewClientConnected -= NewClientConnectedHandler;
            _server.ClientDisconnected -= ClientDisconnectedHandler;
            return _server.Stop();
        }

        private static Server CreateServer(ILogger logger)
        {
            // Registers the Fleck transport, an NLog logger named CourierAPI, and
            // CourierServerConfig, which supplies the endpoint and the ping and RPC timeouts.
            return CourierHub.CreateServer(x =>
            {
                x.Register<Tallarel.Courier.Transports.ITransportServer, Tallarel.Courier.Transport.Fleck.FleckServer>();

                x.Register<ICourierLogger>((serviceProvider => new Tallarel.Courier.Logger.NLog.NLogAdapter("CourierAPI")));
                x.Register<ICourierServerConfig, CourierServerConfig>();
            });
        }

        private void ClientDisconnectedHandler(object sender, ClientDisconnectedEventArgs args)
        {
            // A rejected second client closing leaves the live agent connected.
            if (_server.Clients.Any(c => c.State == ConnectionState.Connected))
            {
                return;
            }

            ClientDisconnected?.Invoke();
        }

        private void NewClientConnectedHandler(object sender, NewClientConnectedEventArgs args)
        {
            // Prevent a second connection, this should have been taken care of by the client manager.
            if (_server.Clients.Count() > 1)
            {
                args.RemoteClient.Close();
                return;
            }

            NewClientConnected?.Invoke();
        }
    }
}
