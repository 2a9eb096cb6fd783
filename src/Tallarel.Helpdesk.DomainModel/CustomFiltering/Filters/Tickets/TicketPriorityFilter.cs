/*
 * A ticket filter for a single priority, held as a virtual entity reference, that reports the
 * Priority filter kind.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets
{
    public class TicketPriorityFilter : Filter
    {
        public TicketPriorityFilter(Priority priority)
        {
            Priority = priority;
        }
        protected TicketPriorityFilter()
        {
        }
        public override FilterType FilterType => new FilterType(TicketFilterType.Priority);

        public virtual Priority Priority { get; protected set; }
    }
}
