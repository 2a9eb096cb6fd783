/*
 * Filters ticket assignments by their active flag, keeping those that match the value given at
 * construction.
 */
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.TicketAssignments.Filters
{
    public class IsActiveFilter : IFilter<TicketAssignment>
    {
        private readonly bool _isActive;

        /// <summary>
        /// Defaults to true, so a parameterless instance keeps only active assignments.
        /// </summary>
        public IsActiveFilter(bool isActive = true)
        {
            _isActive = isActive;
        }

        public Expression<Func<TicketAssignment, bool>> Filter => ta => ta.IsActive == _isActive;
    }
}
