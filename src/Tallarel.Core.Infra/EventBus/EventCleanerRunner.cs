/*
 * Adapts an EventCleaner to the ICronExecutable contract, so each Execute call runs one Clean pass
 * of the injected cleaner for the given event and group types.
 */
using Tallarel.Core.App.Service.EventBus.Maintenance;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Core.Infra.EventBus
{
    public class EventCleanerRunner<THandlerEvent, THandlerGroup> : ICronExecutable
        where THandlerEvent : HandlerEvent<THandlerGroup>
        where THandlerGroup : System.Enum
    {
        private readonly EventCleaner<THandlerEvent, THandlerGroup> _eventCleaner;
        public EventCleanerRunner(EventCleaner<THandlerEvent, THandlerGroup> eventCleaner)
        {
            _eventCleaner = eventCleaner;
        }

        /// <summary>
        /// Does no work of its own, so any exception from Clean propagates to the caller unchanged.
        /// </summary>
        public void Execute() {
            _eventCleaner.Clean();
        }
    }
}
