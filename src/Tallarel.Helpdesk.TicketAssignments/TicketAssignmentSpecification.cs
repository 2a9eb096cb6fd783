/*
 * Turns optional query criteria into a sequence of filters over ticket assignments, at most one
 * filter per criterion. A criterion that is null, empty or false yields no filter, so a
 * specification with nothing set yields an empty sequence.
 */
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;
using System.Linq;
using Category = Tallarel.Helpdesk.DomainModel.Category;
using Tallarel.Helpdesk.TicketAssignments.Filters;

namespace Tallarel.Helpdesk.TicketAssignments
{
    public class TicketAssignmentSpecification : ISpecification<TicketAssignment>
    {
        public IEnumerable<bool> ActiveUsers { get; set; }
        public IEnumerable<Guid> CategoryId { get; set; }
        public IEnumerable<int> DepartmentId { get; set; }
        public IEnumerable<bool> IsActive { get; set; }
        public bool? NoConditionCategory { get; set; }
        public bool? NoConditionDepartment { get; set; }
        public IEnumerable<int> UserId { get; set; }
        public bool? WithoutDepartment { get; set; }

        /// <summary>
        /// The method is an iterator, so the properties are read when the result is enumerated, not
        /// when the method is called. Filters come out in a fixed order: category, department,
        /// without-department, user, active users, active flag.
        /// </summary>
        public IEnumerable<IFilter<TicketAssignment>> AsEnumerableFilters()
        {
            // Empty collections are skipped, so a filter is only built when there is at least one
            // value to match. The same collection instance is handed to the filter.
            if (CategoryId != null && CategoryId.Any())
            {
                yield return new CategoryIdFilter(CategoryId);
            }

            if (DepartmentId != null && DepartmentId.Any())
            {
                yield return new DepartmentFilterEqual(DepartmentId);
            }

            // Only true adds the filter, and false and null are treated alike, so no filter is
            // ever built for assignments that have a department.
            if (WithoutDepartment.HasValue && WithoutDepartment.Value)
            {
                yield return new WithoutDepartmentFilter();
            }

            if (UserId != null && UserId.Any())
            {
                yield return new UserFilter(UserId);
            }

            // ActiveUsers and IsActive are collections of bool, so true and false can both be
            // supplied. Each non-empty one becomes a single filter over all its values.
            if (ActiveUsers != null && ActiveUsers.Any())
            {
                yield return new UserActiveFilter(ActiveUsers);
            }

            if (IsActive != null && IsActive.Any())
            {
                yield return new TicketAssignmentActiveFilter(IsActive);
            }
        }
    }
}
