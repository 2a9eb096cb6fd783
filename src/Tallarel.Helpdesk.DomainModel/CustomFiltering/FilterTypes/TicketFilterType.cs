/*
 * Six ticket filters numbered 0 to 5; ApprovalDecision is 5.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes
{
    public enum TicketFilterType
    {
        Status,
        Category,
        Priority,
        Assignee,
        Date,
        ApprovalDecision
    }
}
