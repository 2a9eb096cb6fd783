/*
 * REST form of a priority change on a ticket. The constructor fixes Type to PriorityChanged, so
 * ToBaseRest accepts only a matching domain event. Both the old and new Priority are marked
 * Required.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestModels.Resources.Priorities;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public class TicketPriorityChangedEventRest : TicketEventRest
    {
        public TicketPriorityChangedEventRest() : base(TicketEventType.PriorityChanged)
        {
        }

        [Required] public Priority NewPriority { get; set; }
        [Required] public Priority OldPriority { get; set; }
    }
}
