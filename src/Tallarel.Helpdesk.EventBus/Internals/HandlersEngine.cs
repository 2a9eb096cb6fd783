/*
 * Two-stage event processing called by the worker loop. TryProcessEvent takes the oldest unhandled
 * bus event and resolves its stored type. In one save it adds a handler event for each registered
 * handler type implementing IHandle of that type and marks the bus event handled.
 * TryProcessHandlerEvent takes the oldest unhandled handler event, resolves its handler in a new
 * scope, deserializes the payload, calls Handle by reflection, and records timings and any
 * exception. Both return false only when nothing is pending, and a failed item is still marked
 * handled so it is not picked again.
 */
namespace Tallarel.Helpdesk.EventBus.Internals
{
    using Tallarel.Helpdesk.EventBus.Entities;
    using Tallarel.Helpdesk.EventBus.Serialization;
    using System;
    using System.Diagnostics;
    using Tallarel.nVision.Web.DomainCore.Logging;
    using System.Linq;

    internal class HandlersEngine : IHandlersEngine
    {
        private readonly IBootstrapper _bootstrapper;
        private readonly ILogger _logger;
        private readonly IDomainEventSerializer _serializer;

        internal HandlersEngine(IBootstrapper bootstrapper, ILogger logger, IDomainEventSerializer serializer)
        {
            _bootstrapper = bootstrapper;
            _logger = logger;
            _serializer = serializer;
        }

        /// <summary>
        /// Attempts to convert one bus event into several handler events.
        /// </summary>
        public bool TryProcessEvent(IEventsPersistenceContext context)
        {
            var evnt = context.Events
                .Where(e => !e.Handled)
                .OrderBy(e => e.CreationDate)
                .FirstOrDefault();

            if (evnt == null)
            {
                return false;
            }

            Type eventType;
            try
            {
                eventType = Type.GetType(evnt.DomainEventType, throwOnError: true);
            }
            catch (Exception ex)
            {
                // A stored type name that no longer resolves is logged and the event marked
                // handled with no handler events, so it does not block the events after it.
                _logger.Error(ex, $"Bus event {evnt.Id} of unknown type {evnt.DomainEventType} is skipped.");
                evnt.Handled = true;
                evnt.HandleTimestamp = DateTime.UtcNow;
                context.SaveChanges();
                return true;
            }

            var handlerInterfaceType = typeof(IHandle<>).MakeGenericType(eventType);

            // With no matching registration the loop below adds nothing, yet the bus event is
            // still marked handled. Example: two registered types that implement IHandle<X> give
            // two handler events for one X.
            var handlers = _bootstrapper.HandlersRegistrations
                .Where(registration => handlerInterfaceType.IsAssignableFrom(registration.HandlerType))
                .Select(registration => registration.HandlerType);

            foreach (var handlerType in handlers)
            {
                var handlerEvent = new HandlerEvent(evnt, handlerType.AssemblyQualifiedName);
                context.HandlerEvents.Add(handlerEvent);
            }

            evnt.Handled = true;
            evnt.HandleTimestamp = DateTime.UtcNow;
            // One SaveChanges commits the new handler events together with the Handled flag.
            context.SaveChanges();

            return true;
        }

        /// <summary>
        /// Attempts to handle one handler event.
        /// </summary>
        public bool TryProcessHandlerEvent(IEventsPersistenceContext context)
        {
            // ThenBy Id gives a fixed order when creation dates are equal.
            var handlerEvent = context.HandlerEvents
                .Where(evnt => evnt.Handled == false)
                .OrderBy(evnt => evnt.CreationDate)
                .ThenBy(evnt => evnt.Id)
                .FirstOrDefault();

            if (handlerEvent == null)
            {
                return false;
            }

            using (_bootstrapper.BeginScope())
            {
                // Type and handler resolution run outside any try, so an exception here goes to
                // the caller and the handler event stays unhandled.
                var handlerType = Type.GetType(handlerEvent.HandlerType);
                var handler = _bootstrapper.ResolveHandler(handlerType);

                var sw = new Stopwatch();
                IDomainEvent domainEvent;

                sw.Start();
                // A failed deserialization, such as of a type name that no longer resolves, is
                // stored on the handler event, which is marked handled so it does not block the rest.
                try
                {
                    domainEvent = _serializer.Deserialize(handlerEvent);
                }
                catch (Exception ex)
                {
                    handlerEvent.Exception = ex.ToString();
                    handlerEvent.Handled = true;
                    handlerEvent.HandleTimestamp = DateTime.UtcNow;
                    _logger.Error(ex);
                    context.SaveChanges();
                    return true;
                }
                sw.Stop();
                // This is set only when deserialization succeeds.
                handlerEvent.DeserializationDuration = sw.Elapsed;
                // Handle is looked up on IHandle closed over the deserialized object's runtime
                // type.
                var handleMethod = typeof(IHandle<>).MakeGenericType(domainEvent.GetType()).GetMethod("Handle");
                handlerEvent.StartTimestamp = DateTime.UtcNow;
                sw.Restart();

                try
                {
                    // Reflection wraps a handler's exception in TargetInvocationException, so the
                    // stored text includes the inner exception.
                    handleMethod.Invoke(handler, new object[] { domainEvent });
                }
                catch (Exception ex)
                {
                    handlerEvent.Exception = ex.ToString();
                    _logger.Error(ex);
                }

                sw.Stop();
                handlerEvent.HandlingDuration = sw.Elapsed;
                // The item is marked handled even after a handler exception, so it is not retried.
                handlerEvent.Handled = true;
                handlerEvent.HandleTimestamp = DateTime.UtcNow;
            }

            context.SaveChanges();

            return true;
        }
    }
}
