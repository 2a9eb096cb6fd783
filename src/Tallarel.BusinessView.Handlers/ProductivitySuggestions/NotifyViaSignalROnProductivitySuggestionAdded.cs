/*
 * Reacts to a ProductivitySuggestionAdded domain event by pushing an
 * OnProductivitySuggestionUpdatedEvent through the SignalR context, and passes on only the
 * suggestion id.
 */
using Tallarel.BusinessView.ProductivitySuggestions.DomainEvents;
using Tallarel.BusinessView.SignalR;
using Tallarel.BusinessView.SignalR.SignalREvents.ProductivitySuggestions;
using Tallarel.Core.Domain.Interface.EventBus;

namespace Tallarel.BusinessView.Handlers.ProductivitySuggestions
{
    public class NotifyViaSignalROnProductivitySuggestionAdded : IHandle<ProductivitySuggestionAdded>
    {
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnProductivitySuggestionAdded(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(ProductivitySuggestionAdded domainEvent)
        {
            // A new suggestion is reported with the same updated event used for acceptance and
            // rejection, so clients cannot tell an addition apart from other changes.
            _signalRContext.TrigerEvent(new OnProductivitySuggestionUpdatedEvent(domainEvent.ProductivitySuggestionId));
        }
    }
}
