/*
 * Converts between the filter enum used by ticket filters and the stored approval result enum.
 * ToEntity folds None into Pending, and ToFilter turns a null result into None. Both throw
 * ArgumentOutOfRangeException for values they do not map.
 */
using System;

using Tallarel.Helpdesk.DomainModel.Approvals;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets
{
    public static class ApprovalResultTypeFilterExtensions
    {
        public static ApprovalResultType ToEntity(this ApprovalResultTypeFilter filter)
        {
            return filter switch
            {
                ApprovalResultTypeFilter.None or ApprovalResultTypeFilter.Pending => ApprovalResultType.Pending,
                ApprovalResultTypeFilter.Rejected => ApprovalResultType.Rejected,
                ApprovalResultTypeFilter.Accepted => ApprovalResultType.Accepted,
                ApprovalResultTypeFilter.NoDecision => ApprovalResultType.NoDecision,
                _ => throw new ArgumentOutOfRangeException($"{nameof(ApprovalResultTypeFilter)}: {filter}")
            };
        }

        public static ApprovalResultTypeFilter ToFilter(this ApprovalResultType? entity)
        {
            if (entity == null)
            {
                // A null result maps to None, which keeps it apart from an explicit Pending.
                return ApprovalResultTypeFilter.None;
            }

            if (entity != null)
            {
                switch (entity)
                {
                    case ApprovalResultType.Pending: return ApprovalResultTypeFilter.Pending;
                    case ApprovalResultType.Rejected: return ApprovalResultTypeFilter.Rejected;
                    case ApprovalResultType.Accepted: return ApprovalResultTypeFilter.Accepted;
                    case ApprovalResultType.NoDecision: return ApprovalResultTypeFilter.NoDecision;
                }
            }

            throw new ArgumentOutOfRangeException($"{nameof(ApprovalResultType)}: {entity}");
        }
    }
}
