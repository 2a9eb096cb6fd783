using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.TicketAssignments.Filters
{
    /// <summary>
    /// Matches rules that could apply to any of the given categories.
    /// </summary>
    public class CategoryIdFilter : IFilter<TicketAssignment>
    {
        private readonly IEnumerable<Guid> _ids;

        public CategoryIdFilter(IEnumerable<Guid> ids)
        {
            _ids = ids;
        }

        /// <summary>
        /// All rules always pass; Selected rules pass if a category condition lists one of the
        /// ids, or if they have no category condition at all. _ids is captured, so it must be
        /// translatable to SQL IN by Entity Framework.
        /// </summary>
        public Expression<Func<TicketAssignment, bool>> Filter => ta => (ta.QuantifierTicketAssignment == DomainModel.TicketAssignments.QuantifierTicketAssignment.All ||
                (ta.QuantifierTicketAssignment == DomainModel.TicketAssignments.QuantifierTicketAssignment.Selected &&
                 ((ta.TicketAssignmentConditions.OfType<DomainModel.TicketAssignmentCondition.CategoryTicketAssignmentCondition>().Any(x => x.Categories.Any(p => _ids.Contains(p.Id)))) ||
                  !ta.TicketAssignmentConditions.OfType<DomainModel.TicketAssignmentCondition.CategoryTicketAssignmentCondition>().Any())));
    }
}
