/*
 * A byte enum that repeats ApprovalResultType's values 1 to 4 and adds None = 0.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets
{
    public enum ApprovalResultTypeFilter : byte
    {
        None = 0,
        Pending = 1,
        Accepted = 2,
        Rejected = 3,
        NoDecision = 4
    }
}
