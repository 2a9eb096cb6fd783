/*
 * Lists ticket states, numbered from 0 (New) to 5 (Solved), so New is the default.
 */
namespace Tallarel.SecurityDashboard.Shared.Helpdesk
{
    public enum UnclosedTicketStatus
    {
        New,
        Open,
        WaitingForResponse,
        InApproval,
        Suspended,
        Solved,
    }
}
