/*
 * Ticket event filter holding a relative date range, reported under the Date sub-type.
 * GetSinceDate on the stored value gives the starting UTC instant; the setter here is protected
 * rather than private.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent
{
    public class TicketEventDateFilter : Filter
    {
        public DateFilterType DateFilterType { get; protected set; }
        public override FilterType FilterType => new FilterType(TicketEventFilterType.Date);

        public TicketEventDateFilter(DateFilterType dateFilterType)
        {
            DateFilterType = dateFilterType;
        }

        // ReSharper disable once UnusedMember.Local
        // ReSharper disable once ArrangeTypeModifiers
        protected TicketEventDateFilter()
        {
        }
    }
}
