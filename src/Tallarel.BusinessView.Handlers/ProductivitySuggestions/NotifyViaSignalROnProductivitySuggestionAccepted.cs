/*
 * Reacts to a ProductivitySuggestionAccepted domain event by pushing an
 * OnProductivitySuggestionUpdatedEvent through the SignalR context, and passes on only the
 * suggestion id.
 */
using Tallarel.BusinessView.ProductivitySuggestions.DomainEvents;
using Tallarel.BusinessView.SignalR;
using Tallarel.BusinessView.SignalR.SignalREvents.ProductivitySuggestions;
using Tallarel.Core.Domain.Interface.EventBus;

namespace Tallarel.BusinessView.Handlers.ProductivitySuggestions
{
    public class NotifyViaSignalROnProductivitySuggestionAccepted : IHandle<ProductivitySuggestionAccepted>
    {
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnProductivitySuggestionAccepted(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(ProductivitySuggestionAccepted domainEvent)
        {
            // Accepted, added and rejected suggestions all raise this same updated event, so a
            // client gets just the id and cannot tell from it which change happened.
            _signalRContext.TrigerEvent(new OnProductivitySuggestionUpdatedEvent(domainEvent.ProductivitySuggestionId));
        }
    }
}
