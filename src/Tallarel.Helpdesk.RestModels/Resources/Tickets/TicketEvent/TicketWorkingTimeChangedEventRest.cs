/*
 * Holds the REST shape of a working-time change, with the required new and old values as plain
 * ints that carry no unit in their type.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public class TicketWorkingTimeChangedEventRest : TicketEventRest
    {
        public TicketWorkingTimeChangedEventRest() : base(TicketEventType.TicketWorkingTimeChanged) { }

        [Required]
        public int NewWorkingTime { get; set; }

        [Required]
        public int OldWorkingTime { get; set; }
    }
}
