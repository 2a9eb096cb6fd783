/*
 * Creation event that adds the subject on top of the shared TicketEvent fields.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.TicketEvent
{
    public class TicketCreatedEvent : TicketEvent
    {
        public string Subject { get; set; }
    }
}
