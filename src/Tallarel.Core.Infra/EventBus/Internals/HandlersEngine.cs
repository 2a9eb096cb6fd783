/*
 * Processes bus events synchronously in two stages. TryProcessEvent takes the oldest unhandled bus
 * event by Id and finds the registered handler types for its type. It adds one handler event row
 * per handler, tagged with that handler's group, then marks the bus event handled and reports the
 * groups that received rows. TryProcessHandlerEvent takes the oldest unhandled row of one group,
 * deserializes it and invokes its handler inside a bootstrapper scope. Both methods return false
 * only when there was nothing to take, so a caller can loop until false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Core.Infra.EventBus.Registration;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Core.Infra.EventBus.Internals
{
    internal class HandlersEngine<THandlerEvent, THandlerGroup> where THandlerEvent : HandlerEvent<THandlerGroup>, new()
        where THandlerGroup : Enum
    {
        private readonly IBootstrapper<THandlerEvent, THandlerGroup> _bootstrapper;
        private readonly ILogger _logger;
        private readonly IDomainEventSerializer _serializer;

        internal HandlersEngine(IBootstrapper<THandlerEvent, THandlerGroup> bootstrapper, ILogger logger,
            IDomainEventSerializer serializer)
        {
            _bootstrapper = bootstrapper;
            _logger = logger;
            _serializer = serializer;
        }

        public THandlerGroup GetHandlerGroup(Type type)
        {
            // Single throws if no registration has exactly this handler type, or if more than one
            // does, so each handler type must be registered only once.
            return _bootstrapper.HandlersRegistrations.Single(x => x.HandlerType == type).Group;
        }

        public (bool, THandlerGroup[] handlerGroups) TryProcessEvent(IEventsPersistenceContext<THandlerEvent, THandlerGroup> context)
        {
            var @event = context.BusEvents
                .Where(evnt => !evnt.Handled)
                .OrderBy(evnt => evnt.Id)
                .FirstOrDefault();

            if (@event == null)
                return (false, null);

            THandlerGroup[] handlerGroups = null;

            Type domainEventType;

            // With throwOnError set to true, an unknown type name raises an exception. The catch
            // stores it on the row and marks the row handled, then returns (true, null), so the
            // caller moves past the row and has no groups to signal.
            try
            {
                domainEventType = Type.GetType(@event.DomainEventType, true);
            }
            catch (Exception e)
            {
                @event.Exception = e.ToString();
                @event.Handled = true;

                context.SaveChanges();

                _logger.Error(e.ToString());

                return (true, null);
            }

            var handlerInterfaceType = typeof(IHandle<>).MakeGenericType(domainEventType);

            // A handler is selected when its type is assignable to IHandle of the event type. For
            // example, two matching handlers in groups A and B give two new rows and the result
            // (true, [A, B]). If no handler matches, the event is still marked handled and the
            // array is empty.
            var handlerTypes = _bootstrapper.HandlersRegistrations.Where(registration =>
                handlerInterfaceType.IsAssignableFrom(registration.HandlerType)).Select(registration =>
                registration.HandlerType);
            var handlerGroupsList = new List<THandlerGroup>();
            foreach (var handlerType in handlerTypes)
            {
                var headlerGroup = GetHandlerGroup(handlerType);
                handlerGroupsList.Add(headlerGroup);

                var creatingEvent = new THandlerEvent
                {
                    EventId = @event.Id,
                    BusEvent = @event,
                    DomainEventType = @event.DomainEventType,
                    DomainEventPayload = @event.DomainEventPayload,
                    CreationDate = DateTime.UtcNow,
                    HandlerType = handlerType.AssemblyQualifiedName,
                    Group = headlerGroup
                };

                context.HandlerEvents.Add(creatingEvent);
            }

            handlerGroups = handlerGroupsList.ToArray();

            @event.Handled = true;
            @event.HandleTimestamp = DateTime.UtcNow;

            context.SaveChanges();

            return (true, handlerGroups);
        }

        public bool TryProcessHandlerEvent(IEventsPersistenceContext<THandlerEvent, THandlerGroup> context, THandlerGroup @group)
        {
            // GetHandlerQuery narrows the rows to one group. Each group therefore advances on its
            // own, and rows within a group are taken one per call in Id order.
            var evnt = _bootstrapper.GetHandlerQuery(context, group)
                .Where(evnt => evnt.Handled == false)
                .OrderBy(evnt => evnt.Id)
                .FirstOrDefault();

            if (evnt == null)
                return false;

            using (_bootstrapper.BeginScope())
            {
                var stopwatch = new Stopwatch();

                stopwatch.Start();
                // An exception here is stored on the item, which is then marked handled so the group
                // is not blocked.
                object eventDataObject;
                try
                {
                    eventDataObject = _serializer.Deserialize(evnt);
                }
                catch (Exception e)
                {
                    evnt.Exception = e.ToString();
                    evnt.Handled = true;
                    evnt.HandleTimestamp = DateTime.UtcNow;
                    _logger.Error(e);
                    context.SaveChanges();
                    return true;
                }
                stopwatch.Stop();

                // DeserializationDuration covers only the deserializer call. HandlingDuration
                // below also counts resolving the handler type and the handler instance.
                evnt.DeserializationDuration = stopwatch.Elapsed;
                evnt.StartTimestamp = DateTime.UtcNow;

                stopwatch.Restart();
                try
                {
                    var handlerType = Type.GetType(evnt.HandlerType);
                    if (handlerType == null)
                        throw new NullReferenceException($"Could not resolve handler type: {evnt.HandlerType}");
                    var handler = _bootstrapper.ResolveHandler(handlerType);
                    // Handle is found by reflection on IHandle of the deserialized object's
                    // runtime type. An exception thrown by the handler reaches the catch wrapped
                    // in TargetInvocationException.
                    typeof(IHandle<>).MakeGenericType(eventDataObject.GetType()).GetMethod("Handle")
                        .Invoke(handler, new object[] {eventDataObject});
                }
                catch (Exception e)
                {
                    evnt.Exception = e.ToString();
                    _logger.Error(e);
                }

                stopwatch.Stop();

                evnt.HandlingDuration = stopwatch.Elapsed;
                // The row is marked handled whether or not the handler threw. A failed row keeps
                // its error in Exception and is not picked up again by this method.
                evnt.Handled = true;
                evnt.HandleTimestamp = DateTime.UtcNow;
            }

            context.SaveChanges();
            return true;
        }
    }
}
