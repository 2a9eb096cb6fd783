/*
 * Turns each AutomationAdded domain event into one list-wide AutomationsUpdatedEvent sent through
 * the SignalR context. No per-automation event is raised, so only the collection notification goes
 * out.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Automations.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Automations;

namespace Tallarel.Helpdesk.Handlers.Automations
{
    public class NotifyViaSignalROnAutomationAdded : IHandle<AutomationAdded>
    {
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnAutomationAdded(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(AutomationAdded domainEvent)
        {
            // Only Origin is read from the domain event and passed on unchanged.
            _signalRContext.TrigerEvent(new AutomationsUpdatedEvent(domainEvent.Origin));
        }
    }
}
