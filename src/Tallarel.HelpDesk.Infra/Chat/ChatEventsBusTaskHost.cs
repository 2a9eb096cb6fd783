/*
 * Hosts a signalled loop that empties a shared queue of chat domain events and hands each one to
 * every listed handler implementing IHandle for the event's exact runtime type. The constructor
 * passes the base class's Signal method to the context so the context can call it. Events are
 * processed one at a time in dequeue order, and each handler runs in its own container scope, with
 * failures logged per handler rather than ending the pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Infra.Helper;
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.HelpDesk.Infra.Chat
{
    public class ChatEventsBusTaskHost : TaskHostDisposableWithSignal
    {
        private readonly IChatEventBusConfig _chatEventBusConfig;
        private readonly IChatEventsBootstrapper _chatEventsBootstrapper;
        private readonly IChatEventsContext _chatEventsContext;
        private readonly ILogger _logger;

        public ChatEventsBusTaskHost(IChatEventsContext chatEventsContext, ILoggerFactory loggerFactory, IChatEventBusConfig chatEventBusConfig,  IChatEventsBootstrapper chatEventsBootstrapper)
        {
            _logger = loggerFactory.Get("ChatEventsBus");
            _chatEventsContext = chatEventsContext;
            _chatEventsBootstrapper = chatEventsBootstrapper;
            _chatEventBusConfig = chatEventBusConfig;
            _chatEventsContext.RegisterSignalAction(Signal);
        }

        /// <summary>
        /// The config gives seconds, so a value of 30 becomes a thirty-second TimeSpan.
        /// </summary>
        public override TimeSpan WaitTimeout => TimeSpan.FromSeconds(_chatEventBusConfig.WaitTimeout);

        public override void Start()
        {
            _logger.Info("Starting chat event bus processing");
            base.Start();
        }

        public override IEnumerable<Task> Stop()
        {
            _logger.Info("Stopping chat event bus processing");
            // Because of yield, nothing here runs, including the log call, until the returned
            // sequence is enumerated.
            foreach (var task in base.Stop()) yield return task;
        }

        protected override void PostWorkLoop()
        {
            _logger.Info("Chat: Shutting down EventProcessingThread");
        }

        protected override void Exception(Exception ex)
        {
            _logger.Fatal(ex,
                $"Error in {GetType().Name} main EventsBrokerThread. ThreadIsRunning={IsRunning}");
        }

        private void ProcessEventHandlers(IChatDomainEvent domainEvent)
        {
            // The type is closed over the runtime type, so an event of class Y matches only
            // handlers implementing IHandle<Y>.
            Type handlerInterfaceType = typeof(IHandle<>).MakeGenericType(domainEvent.GetType());

            var handlerTypes = _chatEventsBootstrapper
                .HandlersRegistrations
                .Where(registration => handlerInterfaceType.IsAssignableFrom(registration.HandlerType))
                .Select(registration => registration.HandlerType);

            foreach (var handlerType in handlerTypes)
                try
                {
                    // The scope is opened per handler, so scoped dependencies are not shared
                    // between handlers of the same event.
                    using (_chatEventsBootstrapper.BeginScope())
                    {
                        var handler = _chatEventsBootstrapper.ResolveHandler(handlerType);
                        var handleMethod = handlerInterfaceType.GetMethod("Handle");
                        // Reflection is needed because ResolveHandler returns object, and errors
                        // from Handle come wrapped in a TargetInvocationException.
                        handleMethod.Invoke(handler, new object[] {domainEvent});
                    }
                }
                catch (Exception ex)
                {
                    // Swallowing the error here lets later handlers for the same event still run.
                    _logger.Error(ex);
                }
        }

        public override Task<bool> Work()
        {
            int count = 0;
            IChatDomainEvent domainEvent;
            while (_chatEventsContext.TryDequeue(out domainEvent))
            {
                ProcessEventHandlers(domainEvent);
                count++;
            }
            // The result is true if this pass handled any event, false if the queue was empty on
            // entry.
            return Task.FromResult(count > 0);
        }
    }
}
