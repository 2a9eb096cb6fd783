/*
 * Performs the same two-stage processing with Entity Framework's async query and save calls,
 * returning tasks for the caller to await. TryProcessEvent fans the oldest unhandled bus event out
 * into one handler event row per matching registered handler and reports the groups that received
 * rows. TryProcessHandlerEvent runs the oldest unhandled row of a given group inside a
 * bootstrapper scope. Each call takes at most one row, and a false result means the queue it
 * looked at was empty.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Core.Infra.EventBus.Registration;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Core.Infra.EventBus.Internals
{
    internal class HandlersTaskEngine<THandlerEvent, THandlerGroup> where THandlerEvent : HandlerEvent<THandlerGroup>, new()
        where THandlerGroup : Enum
    {
        private readonly IBootstrapper<THandlerEvent, THandlerGroup> _bootstrapper;
        private readonly ILogger _logger;
        private readonly IDomainEventSerializer _serializer;

        internal HandlersTaskEngine(IBootstrapper<THandlerEvent, THandlerGroup> bootstrapper, ILogger logger,
            IDomainEventSerializer serializer)
        {
            _bootstrapper = bootstrapper;
            _logger = logger;
            _serializer = serializer;
        }

        public THandlerGroup GetHandlerGroup(Type type)
        {
            return _bootstrapper.HandlersRegistrations.Single(x => x.HandlerType == type).Group;
        }

        public async Task<(bool, THandlerGroup[] handlerGroups)> TryProcessEvent(
            IEventsPersistenceContext<THandlerEvent, THandlerGroup> context)
        {
            // Only the oldest unhandled bus event by Id is taken in each call. Marking it handled
            // before saving is what lets the next call reach the following row.
            var @event = await context.BusEvents
                .Where(evnt => !evnt.Handled)
                .OrderBy(evnt => evnt.Id)
                .FirstOrDefaultAsync();

            if (@event == null)
                return (false, null);

            Type domainEventType;

            // The assembly resolver compares only simple assembly names and ignores version and
            // culture. When no loaded assembly matches, it falls back to the assembly that defines
            // IHandle, and the type is then looked up there by its full name.
            try
            {
                // Throwing on an unresolvable type lets the catch record the failure instead of
                // looping on the same row forever. The nVisionDotNet Web API stores its events
                // under the product's assembly names (e.g. Tallarel.BusinessView.Users); the
                // service holds those types in its one assembly.
                domainEventType = Type.GetType(@event.DomainEventType, name => AppDomain.CurrentDomain.GetAssemblies()
                    .FirstOrDefault(assembly => assembly.GetName().Name == name.Name) ?? typeof(IHandle<>).Assembly, null, true);
            }
            catch (Exception e)
            {
                @event.Exception = e.ToString();
                @event.Handled = true;

                await context.SaveChangesAsync();

                _logger.Error(e.ToString());

                return (true, null);
            }

            var handlerInterfaceType = typeof(IHandle<>).MakeGenericType(domainEventType);

            // A handler is selected when its type is assignable to IHandle of the resolved type.
            // For example, handlers in groups A and B produce two rows and (true, [A, B]). With no
            // match, the bus event is still marked handled and the array is empty.
            var handlerTypes = _bootstrapper.HandlersRegistrations.Where(registration =>
                handlerInterfaceType.IsAssignableFrom(registration.HandlerType)).Select(registration =>
                registration.HandlerType);
            var handlerGroups = new List<THandlerGroup>();
            foreach (var handlerType in handlerTypes)
            {
                var headlerGroup = GetHandlerGroup(handlerType);
                handlerGroups.Add(headlerGroup);

                // Each handler row stores the assembly-qualified name of the resolved type rather
                // than the string kept on the bus event, so it names the assembly where the type
                // was actually found.
                var creatingEvent = new THandlerEvent
                {
                    EventId = @event.Id,
                    BusEvent = @event,
                    DomainEventType = domainEventType.AssemblyQualifiedName,
                    DomainEventPayload = @event.DomainEventPayload,
                    CreationDate = DateTime.UtcNow,
                    HandlerType = handlerType.AssemblyQualifiedName,
                    Group = headlerGroup
                };

                context.HandlerEvents.Add(creatingEvent);
            }

            var handlerGroupsArray = handlerGroups.ToArray();

            @event.Handled = true;
            @event.HandleTimestamp = DateTime.UtcNow;

            await context.SaveChangesAsync();

            return (true, handlerGroupsArray);
        }

        public async Task<bool> TryProcessHandlerEvent(IEventsPersistenceContext<THandlerEvent, THandlerGroup> context,
            THandlerGroup group)
        {
            // Rows are filtered to the given group, so groups advance independently while each
            // group's rows are taken one per call in Id order.
            var evnt = await _bootstrapper.GetHandlerQuery(context, group)
                .Where(evnt => evnt.Handled == false)
                .OrderBy(evnt => evnt.Id)
                .FirstOrDefaultAsync();

            if (evnt == null)
                return false;

            using (_bootstrapper.BeginScope())
            {
                var stopwatch = new Stopwatch();

                stopwatch.Start();
                // A deserialization failure is recorded and the item marked handled, so the next
                // call moves on to the following item.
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
                    await context.SaveChangesAsync();
                    return true;
                }
                stopwatch.Stop();

                // StartTimestamp is taken after deserialization, and HandlingDuration below
                // includes resolving the handler type and the handler instance as well as the
                // Handle call.
                evnt.DeserializationDuration = stopwatch.Elapsed;
                evnt.StartTimestamp = DateTime.UtcNow;

                stopwatch.Restart();
                try
                {
                    // Type.GetType without throwOnError returns null for an unknown name, so the
                    // explicit throw sends that case to the catch, where it is recorded like any
                    // handler failure.
                    var handlerType = Type.GetType(evnt.HandlerType);
                    if (handlerType == null)
                        throw new NullReferenceException($"Could not resolve handler type: {evnt.HandlerType}");
                    var handler = _bootstrapper.ResolveHandler(handlerType);
                    // Handle is looked up on IHandle of the read event's type and invoked by reflection;
                    // handler exceptions arrive wrapped in TargetInvocationException.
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
                // The row is marked handled even when the handler threw, so failures are recorded
                // in Exception and not retried here.
                evnt.Handled = true;
                evnt.HandleTimestamp = DateTime.UtcNow;
            }

            // On the normal path the save runs after the scope is disposed. After a
            // deserialization failure it runs inside the scope, before the early return.
            await context.SaveChangesAsync();
            return true;
        }
    }
}
