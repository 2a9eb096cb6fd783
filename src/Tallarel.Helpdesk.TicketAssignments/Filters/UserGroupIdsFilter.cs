using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.TicketAssignments.Filters
{
    /// <summary>
    /// All rules always pass; Selected rules pass when a requester-group condition contains
    /// one of the ids or when they have no such condition at all.
    /// </summary>
    public class UserGroupIdsFilter : IFilter<TicketAssignment>
    {
        private readonly int[] _ids;

        public UserGroupIdsFilter(int[] ids)
        {
            _ids = ids;
        }

        public Expression<Func<TicketAssignment, bool>> Filter
        {
            get
            {
                // Example: with ids {3}, a Selected rule with groups {2,3} passes, one with {2}
                // fails, and one without a requester-group condition passes.
                return ta => ta.QuantifierTicketAssignment == QuantifierTicketAssignment.All ||
                             (ta.QuantifierTicketAssignment == QuantifierTicketAssignment.Selected && (ta.TicketAssignmentConditions.OfType<RequesterUserGroupsTicketAssignmentCondition>()
                              .Any(x =>
                                    x.RequesterUserGroups
                                         .Any(p => _ids.Contains(p.Id)))
                              ||
                                !ta.TicketAssignmentConditions.OfType<RequesterUserGroupsTicketAssignmentCondition>().Any()));
            }
        }
    }
}
