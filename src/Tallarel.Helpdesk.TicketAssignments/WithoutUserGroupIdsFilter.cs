/*
 * Keeps ticket assignments that do not restrict by requester user group.
 */
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.TicketAssignments
{
    public class WithoutUserGroupIdsFilter : IFilter<TicketAssignment>
    {
        /// <summary>
        /// All rules always pass. A Selected rule passes only when it has no requester-user-group
        /// condition, whatever other conditions it has.
        /// </summary>
        public Expression<Func<TicketAssignment, bool>> Filter => ta => (ta.QuantifierTicketAssignment == QuantifierTicketAssignment.All ||
                (ta.QuantifierTicketAssignment == QuantifierTicketAssignment.Selected && !ta.TicketAssignmentConditions.OfType<RequesterUserGroupsTicketAssignmentCondition>().Any()));
    }
}
