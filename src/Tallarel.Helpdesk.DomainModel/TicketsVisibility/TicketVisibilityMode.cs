/*
 * Ticket visibility modes numbered 0–2, with All as the default.
 */
namespace Tallarel.Helpdesk.DomainModel.TicketsVisibility
{
    public enum TicketVisibilityMode
    {
        All,
        Specified,
        Basic
    }
}
