/*
 * Turns each AutomationUpdated domain event into two SignalR notifications: a per-automation one
 * and a list-wide one. Both are built from the Origin of the same event.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Automations.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Automations;

namespace Tallarel.Helpdesk.Handlers.Automations
{
    public class NotifyViaSignalROnAutomationUpdated : IHandle<AutomationUpdated>
    {
        /// <summary>
        /// Set once by the constructor and used by every Handle call on this instance.
        /// </summary>
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnAutomationUpdated(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(AutomationUpdated domainEvent)
        {
            // This order is the reverse of the delete handler: the per-automation event keyed by
            // Id is raised before the collection event.
            _signalRContext.TrigerEvent(new AutomationUpdatedEvent(domainEvent.Origin, domainEvent.Id));
            _signalRContext.TrigerEvent(new AutomationsUpdatedEvent(domainEvent.Origin));
        }
    }
}
