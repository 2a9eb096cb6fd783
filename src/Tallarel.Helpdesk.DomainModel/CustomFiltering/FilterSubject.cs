/*
 * Six filter subjects numbered 0 to 5 by declaration order.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering
{
    public enum FilterSubject
    {
        Ticket,
        Article,
        TicketAssignment,
        TicketEvent,
        Automation,
        Notification
    }
}
