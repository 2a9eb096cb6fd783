/*
 * Reacts to a ProductivitySuggestionRejected domain event by pushing an
 * OnProductivitySuggestionUpdatedEvent through the SignalR context, and passes on only the
 * suggestion id.
 */
using Tallarel.BusinessView.ProductivitySuggestions.DomainEvents;
using Tallarel.BusinessView.SignalR;
using Tallarel.BusinessView.SignalR.SignalREvents.ProductivitySuggestions;
using Tallarel.Core.Domain.Interface.EventBus;

namespace Tallarel.BusinessView.Handlers.ProductivitySuggestions
{
    public class NotifyViaSignalROnProductivitySuggestionRejected : IHandle<ProductivitySuggestionRejected>
    {
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnProductivitySuggestionRejected(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(ProductivitySuggestionRejected domainEvent)
        {
            // A rejection shares the updated event with additions and acceptances, so the
            // rejection itself is not visible to clients in the payload.
            _signalRContext.TrigerEvent(new OnProductivitySuggestionUpdatedEvent(domainEvent.ProductivitySuggestionId));
        }
    }
}
