/*
 * Selects Selected-quantifier ticket assignments that restrict no categories.
 */
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq;
using System.Linq.Expressions;
using DC = Tallarel.Helpdesk.DomainModel;

namespace Tallarel.Helpdesk.TicketAssignments.Filters
{
    public class NoConditionCategoryFilter : IFilter<TicketAssignment>
    {
        /// <summary>
        /// Passes with no category condition, or when every category condition has an empty
        /// Categories list, since SelectMany flattens them before Any; All rules never pass.
        /// </summary>
        public Expression<Func<TicketAssignment, bool>> Filter => c => (c.QuantifierTicketAssignment
            == QuantifierTicketAssignment.Selected && !c.TicketAssignmentConditions.OfType<CategoryTicketAssignmentCondition>()
            .SelectMany(x => x.Categories).Any());
    }
}
