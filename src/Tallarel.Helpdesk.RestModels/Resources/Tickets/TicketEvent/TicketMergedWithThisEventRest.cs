/*
 * REST form of a MergedWithThis event, with the type fixed by the constructor. It identifies the
 * merged ticket by ID, display number, subject and a removed flag, but has no reason or related
 * event ID.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public class TicketMergedWithThisEventRest : TicketEventRest
    {
        public TicketMergedWithThisEventRest() : base(TicketEventType.MergedWithThis)
        { }

        [Required] public int MergedTicketDisplayId { get; set; }
        [Required] public string MergedTicketId { get; set; }
        [Required] public bool MergedTicketRemoved { get; set; }
        [Required] public string MergedTicketSubject { get; set; }
    }
}
