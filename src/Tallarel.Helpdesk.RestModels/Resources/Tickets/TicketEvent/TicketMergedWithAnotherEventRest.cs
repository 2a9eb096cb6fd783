/*
 * REST form of a MergedWithAnother event, with the type fixed by the constructor. It describes the
 * other ticket by ID, display number, subject and a removed flag. It also holds a reason and the
 * ID of a related status-change event, all marked Required.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public class TicketMergedWithAnotherEventRest : TicketEventRest
    {
        public TicketMergedWithAnotherEventRest() : base(TicketEventType.MergedWithAnother)
        { }

        [Required] public int AnotherTicketDisplayId { get; set; }
        [Required] public string AnotherTicketId { get; set; }
        [Required] public bool AnotherTicketRemoved { get; set; }
        [Required] public string AnotherTicketSubject { get; set; }
        [Required] public string Reason { get; set; }
        [Required] public string RelatedStatusChangeEventId { get; set; }
    }
}
