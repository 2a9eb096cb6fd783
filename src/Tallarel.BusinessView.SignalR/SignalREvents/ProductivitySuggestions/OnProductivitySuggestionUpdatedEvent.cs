/*
 * Event telling the ProductivitySuggestionUpdated group which suggestion changed, identified only
 * by its Guid Id.
 */
using System;

namespace Tallarel.BusinessView.SignalR.SignalREvents.ProductivitySuggestions
{
    public class OnProductivitySuggestionUpdatedEvent : ASignalREvent
    {
        public OnProductivitySuggestionUpdatedEvent(Guid id)
        {
            Id = id;
        }
        public override EventType EventType => EventType.ProductivitySuggestionUpdated;
        public Guid Id { get; }
    }
}
