/*
 * A ticket filter for one category that reports the Category filter kind. It can be used wherever
 * an ICategoryFilter is expected.
 */
using System;

using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets
{
    public class TicketCategoryFilter : Filter, ICategoryFilter
    {
        public TicketCategoryFilter(Category category)
        {
            Category = category;
        }
        protected TicketCategoryFilter()
        {
        }
        public Guid CategoryId { get; protected set; }

        public virtual Category Category { get; protected set; }

        public override FilterType FilterType => new FilterType(TicketFilterType.Category);
    }
}
