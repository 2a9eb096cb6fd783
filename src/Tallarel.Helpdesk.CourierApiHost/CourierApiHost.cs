/*
 * Hosts a Courier RPC server over a WebSocket transport chosen in config, and keeps only one
 * client connected at a time. That client's connection and disconnection become domain events,
 * each committed in its own container scope. Start builds the server and begins listening, and
 * Stop disposes it. Until Start runs, _server is null, so Stop and Intercept throw. As a Castle
 * interceptor, the host forwards each proxied call to the connected client's interceptor and
 * records the method name and elapsed time.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Tallarel.Courier;
using Tallarel.Courier.Container;
using Tallarel.Courier.DI.Windsor;
using Tallarel.Courier.Transport.Fleck;
using Tallarel.Courier.Transport.WsSharp;
using Tallarel.Helpdesk.Courier.DomainEvents;
using Tallarel.Helpdesk.Diagnostics;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.Helpdesk.EventBus;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.UnitOfWork;
using Castle.DynamicProxy;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;

namespace Tallarel.Helpdesk.CourierApiHost
{
    public class CourierApiHost : IInterceptor
    {
        private Server _server;
        private readonly ICourierApiHostConfig _config;
        private readonly ILogger _logger;
        private readonly IWindsorContainer _container;
        private readonly ICourierInterceptorLogger _courierInterceptorLogger;
        
        public CourierApiHost(ICourierApiHostConfig config, IWindsorContainer container, ICourierInterceptorLogger courierInterceptorLogger, ILoggerFactory loggerFactory)
        {
            _config = config;
            _logger = loggerFactory.Get("CourierAPI");

            _container = container;
            _courierInterceptorLogger = courierInterceptorLogger;

            // The Courier hub resolves its own services through a Windsor adapter over this same
            // container.
            CourierHub.SetContainerFactory(() => new WindsorAdapter(container));
        }

        public void Start()
        {
            // The server is created only here, so it picks up the transport type that config holds
            // at Start time.
            _server = CreateServer(_config.ServerTransportType, _logger, _container);
            _server.Listen();
            _logger.Info($"{GetType().Name} listening on : {_config.CourierApiEndpoint}");
        }

        private static Server CreateServer(CourierServerTransportType transprotType, ILogger logger, IWindsorContainer container)
        {
            Server server = CourierHub.CreateServer(x =>
               {
                   // Any enum value other than the two handled throws, so creation fails before
                   // anything listens.
                   switch (transprotType)
                   {
                       case CourierServerTransportType.Fleck:
                           x.Register<Tallarel.Courier.Transports.ITransportServer, FleckServer>();
                           logger.Info("Courier Server will use Fleck transport");
                           break;
                       case CourierServerTransportType.WebSocketSharp:
                           x.Register<Tallarel.Courier.Transports.ITransportServer, WsSharpServer>();
                           logger.Info("Courier Server will use WebSocketSharp transport");
                           break;
                       default:
                           throw new Exception("Courier Server Transport type not specified");
                   }

                   // These registrations go into the hub's own registry rather than into Windsor.
                   x.Register<ICourierLogger>(_ => new Tallarel.Courier.Logger.NLog.NLogAdapter("CourierAPI"));
                   x.Register<ICourierServerConfig, CourierServerConfig>();
               }
            );

            // Marks clients that the first handler closed, so the second handler skips them. It is
            // used as a concurrent set: only the keys matter.
            var rejectedClients = new ConcurrentDictionary<RemoteClient, byte>();
            server.NewClientConnected += (s, args) =>
            {
                // If Clients holds more than one entry when the event fires, the newcomer is
                // marked and closed. For example, a second connection while one is live gives a
                // count of 2 and is rejected.
                if(server.Clients.Count() > 1)
                {
                    rejectedClients[args.RemoteClient] = 0;
                    args.RemoteClient.Close();
                }
            };

            server.NewClientConnected += (sender, args) =>
                                             {
                                                 // TryRemove both checks for and clears the marker,
                                                 // so rejected clients do not stay in the dictionary.
                                                 if (rejectedClients.TryRemove(args.RemoteClient, out _))
                                                     return;
                                                 // Each event gets a fresh scope, so the bus and unit
                                                 // of work are resolved per event and released
                                                 // afterwards. SaveChanges comes after Trigger so
                                                 // that whatever the handlers changed is committed.
                                                 using (container.BeginScope())
                                                 {
                                                     var eventBus = container.Resolve<IEventBus>();
                                                     var unitOfWork = container.Resolve<IUnitOfWork>();
                                                     eventBus.Trigger(new NVisionConnected());
                                                     unitOfWork.SaveChanges();
                                                 }
                                             };
            server.ClientDisconnected += (sender, args) =>
                                             {
                                                 // A disconnect is reported only when no client is
                                                 // left connected. Closing a rejected extra client
                                                 // therefore sends no NVisionDisconnected while the
                                                 // first one stays.
                                                 if (server.Clients.Any(c => c.State == ConnectionState.Connected))
                                                     return;
                                                 using (container.BeginScope())
                                                 {
                                                     var eventBus = container.Resolve<IEventBus>();
                                                     var unitOfWork = container.Resolve<IUnitOfWork>();
                                                     eventBus.Trigger(new NVisionDisconnected());
                                                     unitOfWork.SaveChanges();
                                                 }
                                             };

            return server;
        }

        public void Stop()
        {
            _server.Dispose();
        }

        public void Intercept(IInvocation invocation)
        {
            // If the forwarded call throws, including NVisionNotConnected, the exception
            // propagates before logging, so only completed calls are recorded.
            var sw = new Stopwatch();
            sw.Start();
            NVisionRemoteClient.AsInterceptor.Intercept(invocation);
            sw.Stop();

            _courierInterceptorLogger.AddMethodCall(new CourierMethodCallLogEntry()
            {
                Method = invocation.Method.DeclaringType.Name + '.' + invocation.Method.Name,
                Duration = sw.Elapsed
            });
        }

        /// <summary>
        /// SingleOrDefault throws InvalidOperationException when more than one client is connected.
        /// With no connected client it returns null, which becomes NVisionNotConnected.
        /// </summary>
        private RemoteClient NVisionRemoteClient => _server.Clients.SingleOrDefault(c => c.State == ConnectionState.Connected) ?? throw new NVisionNotConnected();
    }
}
