/*
 * Handles LabelUpdated by pushing a per-label LabelUpdatedEvent with the label id and then a
 * list-level LabelsUpdatedEvent through SignalR, both with the event's origin.
 */
using Tallarel.Helpdesk.Categories.DomainEvents;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Labels;

namespace Tallarel.Helpdesk.Handlers.Labels
{
    public class NotifyViaSignalROnLabelUpdated : IHandle<LabelUpdated>
    {
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnLabelUpdated(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(LabelUpdated domainEvent)
        {
            _signalRContext.TrigerEvent(new LabelUpdatedEvent(domainEvent.Origin, domainEvent.Id));
            // Both events are sent on every update, with no check of what changed.
            _signalRContext.TrigerEvent(new LabelsUpdatedEvent(domainEvent.Origin));
        }
    }
}
