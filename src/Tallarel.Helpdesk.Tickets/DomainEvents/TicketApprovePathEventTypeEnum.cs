/*
 * Enumerates nine kinds of approve-path event, covering the path itself, its approval type, its
 * approvers, their order, and decisions.
 */
namespace Tallarel.Helpdesk.Tickets.DomainEvents
{
    public enum TicketApprovePathEventTypeEnum
    {
        Added,
        Deleted,
        ChangedApprovalType,
        TicketApproverAdded,
        TicketApproverRemoved,
        TicketApproverChanged,
        TicketApproverOrderChanged,
        MakeDecision,
        Updated
    }
}
