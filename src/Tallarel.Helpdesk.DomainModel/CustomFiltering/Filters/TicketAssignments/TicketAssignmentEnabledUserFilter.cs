/*
 * Ticket assignment filter on whether the assigned user is enabled. It reports the User sub-type,
 * so code that matches on FilterType finds it under User.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketAssignments
{
    public class TicketAssignmentEnabledUserFilter : Filter
    {
        public override FilterType FilterType => new FilterType(TicketAssignmentFilterType.User);
        public bool UserEnabled { get; protected set; }

        public TicketAssignmentEnabledUserFilter(bool enabled)
        {
            UserEnabled = enabled;
        }

        // ReSharper disable once UnusedMember.Local
        protected TicketAssignmentEnabledUserFilter()
        {
        }
    }
}
