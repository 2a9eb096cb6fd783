/*
 * Ticket origin: Web is 0 and the default, Mail is 1.
 */
namespace Tallarel.Helpdesk.DomainModel.Tickets
{
    public enum TicketSource
    {
        Web,
        Mail
    }
}
