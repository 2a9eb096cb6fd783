/*
 * Handles LabelAdded by pushing a LabelsUpdatedEvent through the SignalR context, carrying only
 * the event's origin, so clients learn that the label list changed.
 */
using Tallarel.Helpdesk.Categories.DomainEvents;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Labels;

namespace Tallarel.Helpdesk.Handlers.Labels
{
    public class NotifyViaSignalROnLabelAdded : IHandle<LabelAdded>
    {
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnLabelAdded(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(LabelAdded domainEvent)
        {
            _signalRContext.TrigerEvent(new LabelsUpdatedEvent(domainEvent.Origin));
        }
    }
}
