/*
 * A ticket filter holding one assignee user and reporting the Assignee filter kind. The user is a
 * virtual navigation property, like the other entity references in these filters.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets
{
    public class TicketAssigneeFilter : Filter
    {
        public TicketAssigneeFilter(User assignee)
        {
            Assignee = assignee;
        }
        protected TicketAssigneeFilter()
        {
        }
        public virtual User Assignee { get; protected set; }

        public override FilterType FilterType => new FilterType(TicketFilterType.Assignee);
    }
}
