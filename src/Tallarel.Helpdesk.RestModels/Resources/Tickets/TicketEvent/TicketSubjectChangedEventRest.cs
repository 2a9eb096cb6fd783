/*
 * Holds the REST shape of a subject change, with the required new and old subject strings next to
 * the fields inherited from TicketEventRest.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public class TicketSubjectChangedEventRest : TicketEventRest
    {
        public TicketSubjectChangedEventRest() : base(TicketEventType.TicketSubjectChanged) { }

        [Required]
        public string NewSubject { get; set; }

        [Required]
        public string OldSubject { get; set; }
    }
}
