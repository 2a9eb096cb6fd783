/*
 * Ticket states whose explicit numbers differ from declaration order; Solved, for example, is 6.
 */
namespace Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Tickets;

public enum TicketStatus
{
    New = 0,
    Open = 1,
    WaitingForResponse = 2,
    Solved = 6,
    Suspended = 3,
    InApproval = 5,
    Closed = 4
}
