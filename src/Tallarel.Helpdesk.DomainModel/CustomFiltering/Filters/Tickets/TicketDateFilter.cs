/*
 * A ticket filter that stores a DateFilterType choice and reports the Date filter kind; it holds
 * only the choice, not concrete dates.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets
{
    public class TicketDateFilter : Filter
    {
        public TicketDateFilter(DateFilterType dateFilterType)
        {
            DateFilterType = dateFilterType;
        }
        protected TicketDateFilter()
        {
        }
        public DateFilterType DateFilterType { get; protected set; }


        public override FilterType FilterType => new FilterType(TicketFilterType.Date);
    }
}
