/*
 * Subject change event holding the old and new subject text.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.TicketEvent
{
    public class TicketSubjectChangedEvent : TicketEvent
    {
        public string NewSubject { get; set; }
        public string OldSubject { get; set; }
    }
}
