/*
 * Turns each AutomationDeleted domain event into two SignalR notifications: one for the automation
 * collection and one for the single deleted automation. Both carry the event's Origin.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Automations.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Automations;

namespace Tallarel.Helpdesk.Handlers.Automations
{
    public class NotifyViaSignalROnAutomationDeleted : IHandle<AutomationDeleted>
    {
        /// <summary>
        /// Set once by the constructor and used by every Handle call on this instance.
        /// </summary>
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnAutomationDeleted(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(AutomationDeleted domainEvent)
        {
            // The list-wide event goes out first, then the per-automation event, keyed by the
            // deleted automation's Id.
            _signalRContext.TrigerEvent(new AutomationsUpdatedEvent(domainEvent.Origin));
            _signalRContext.TrigerEvent(new AutomationUpdatedEvent(domainEvent.Origin, domainEvent.Id));
        }
    }
}
