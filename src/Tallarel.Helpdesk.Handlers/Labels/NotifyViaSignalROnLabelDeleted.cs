/*
 * Handles LabelDeleted by pushing two SignalR events: a list-level LabelsUpdatedEvent and a
 * per-label LabelUpdatedEvent with the deleted id, both carrying the origin.
 */
using Tallarel.Helpdesk.Categories.DomainEvents;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Labels;

namespace Tallarel.Helpdesk.Handlers.Labels
{
    public class NotifyViaSignalROnLabelDeleted : IHandle<LabelDeleted>
    {
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnLabelDeleted(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(LabelDeleted domainEvent)
        {
            _signalRContext.TrigerEvent(new LabelsUpdatedEvent(domainEvent.Origin));
            // Here the per-label event follows the list event, the reverse of the order the
            // LabelUpdated handler uses.
            _signalRContext.TrigerEvent(new LabelUpdatedEvent(domainEvent.Origin, domainEvent.Id));
        }
    }
}
