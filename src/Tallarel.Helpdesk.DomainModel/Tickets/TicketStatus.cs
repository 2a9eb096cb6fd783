/*
 * Ticket states; the values 0–6 are each used once but not in declaration order, for example
 * Closed is 4.
 */
namespace Tallarel.Helpdesk.DomainModel.Tickets
{
    public enum TicketStatus
    {
        New,
        Open,
        WaitingForResponse,
        InApproval = 5,
        Suspended = 3,
        Solved = 6,
        Closed = 4
    }
}
