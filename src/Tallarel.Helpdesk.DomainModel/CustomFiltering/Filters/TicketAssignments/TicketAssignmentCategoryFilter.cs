/*
 * Ticket assignment filter on category, reported under the Category sub-type. It is built one of
 * two ways: from a specific Category, which leaves WithCategory false, or from a WithCategory flag
 * alone, which leaves Category null. CategoryId is not assigned by either constructor.
 */
using System;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketAssignments
{
    public class TicketAssignmentCategoryFilter : Filter, ICategoryFilter
    {
        public Guid CategoryId { get; protected set; }
        public virtual Category Category { get; protected set; }
        public override FilterType FilterType => new FilterType(TicketAssignmentFilterType.Category);
        public bool WithCategory { get; protected set; }

        public TicketAssignmentCategoryFilter(Category category)
        {
            Category = category;
        }

        public TicketAssignmentCategoryFilter(bool withCategory)
        {
            WithCategory = withCategory;
        }

        // ReSharper disable once UnusedMember.Local
        protected TicketAssignmentCategoryFilter()
        {
        }
    }
}
