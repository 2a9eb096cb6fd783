/*
 * Sorts a mixed set of rule filters into groups by kind and turns each non-empty group into one
 * predicate that ORs its members. Groups come out lazily in a fixed order: active flag, user
 * enabled, category, department. Filters of any other type fall into no group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.nVision.Web.DomainCore;
using LinqKit;

namespace Tallarel.Helpdesk.TicketAssignments.Filters
{
    public class TicketAssignmentFiltersGrouping : IFiltersGrouping<TicketAssignment>
    {
        public IEnumerable<Expression<Func<TicketAssignment, bool>>> GroupFilters(IEnumerable<IFilter<TicketAssignment>> filters)
        {
            // Empty input yields no predicates at all, and an empty group is skipped rather than
            // producing a false predicate.
            if (!filters.Any())
                yield break;

            // Each OR chain starts from false, so a group holding filters f1 and f2 yields false
            // || f1 || f2, which is true when any member matches.
            var predicate = PredicateBuilder.False<TicketAssignment>();

            var activeFilters = filters.OfType<TicketAssignmentActiveFilter>().Select(f => f.Filter);
            if (activeFilters.Any())
                yield return activeFilters.Aggregate(predicate, (current, next) => current.Or(next));

            var userFilters = filters.OfType<UserActiveFilter>().Select(f => f.Filter);
            if (userFilters.Any())
                yield return userFilters.Aggregate(predicate, (current, next) => current.Or(next));

            var categoryFilters = GetCategoryFilters(filters).Select(f => f.Filter);
            if (categoryFilters.Any())
                yield return categoryFilters.Aggregate(predicate, (current, next) => current.Or(next));

            var departmentFilters = GetDepartmentFilters(filters).Select(f => f.Filter);
            if (departmentFilters.Any())
                yield return departmentFilters.Aggregate(predicate, (current, next) => current.Or(next));
        }

        private IEnumerable<IFilter<TicketAssignment>> GetCategoryFilters(IEnumerable<IFilter<TicketAssignment>> filters)
        {
            return filters.OfType<CategoryIdFilter>();
        }

        private IEnumerable<IFilter<TicketAssignment>> GetDepartmentFilters(IEnumerable<IFilter<TicketAssignment>> filters)
        {
            var departmentFilters = filters.OfType<DepartmentFilterEqual>();
            var withoutDepartmentFilters = filters.OfType<WithoutDepartmentFilter>();
            // Union puts both department kinds into one OR group and drops any filter instance
            // passed twice.
            return departmentFilters.Cast<IFilter<TicketAssignment>>().Union(withoutDepartmentFilters);
        }
    }
}
