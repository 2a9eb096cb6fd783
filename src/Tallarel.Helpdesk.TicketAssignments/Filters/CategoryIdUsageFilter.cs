/*
 * Builds a query predicate that finds ticket assignments whose category conditions reference one
 * given category id.
 */
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.TicketAssignments.Filters
{
    public class CategoryIdUsageFilter : IFilter<TicketAssignment>
    {
        private readonly Guid _id;

        public CategoryIdUsageFilter(Guid id)
        {
            _id = id;
        }

        /// <summary>
        /// All rules and Selected rules without a category condition fail here, unlike in
        /// CategoryIdFilter; only a Selected rule whose category condition lists this exact id
        /// passes.
        /// </summary>
        public Expression<Func<TicketAssignment, bool>> Filter => ta => (ta.QuantifierTicketAssignment == DomainModel.TicketAssignments.QuantifierTicketAssignment.Selected &&
                (ta.TicketAssignmentConditions.OfType<DomainModel.TicketAssignmentCondition.CategoryTicketAssignmentCondition>().Any(x => x.Categories.Any(p => p.Id == _id))));
    }
}
