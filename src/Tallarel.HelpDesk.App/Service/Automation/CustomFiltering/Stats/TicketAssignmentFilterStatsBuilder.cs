/*
 * Computes, for one group of filter options, how many ticket assignment rules each option would
 * match, keyed by the option's Id. BuildStats picks a counting method from the group's filter
 * type. Each counting method fetches rules through GetItemsToStatisticsOfType, which drops some
 * filter types from the active filters and queries through a new
 * FilteringTicketAsigmnentsForStatsService with the shared conditions and repository. The fetched
 * rules are then tallied in memory by status, user enablement, category or department, and each
 * option's count is looked up from those tallies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.CustomFiltering;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketAssignments;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.TicketAssignments;
using Tallarel.Helpdesk.TicketAssignments.Filters;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.HelpDesk.App.Service.Automation.CustomFiltering.Stats
{
    /// <summary>
    /// Keeps only constructor arguments, so every BuildStats call runs fresh queries against the
    /// repository.
    /// </summary>
    public class TicketAssignmentFilterStatsBuilder : IFilterStatsBuilder
    {
        /// <summary>
        /// Passed unchanged to the stats service on every query.
        /// </summary>
        private readonly IEnumerable<Expression<Func<TicketAssignment, bool>>> _conditions;
        /// <summary>
        /// The key's TicketAssignmentFilterType selects the counting method; the value lists the
        /// options whose Ids key the result.
        /// </summary>
        private readonly KeyValuePair<FilterType, List<Filter>> _filterGroup;
        /// <summary>
        /// Each query first removes some filter types from these active filters, so those filters
        /// don't narrow the rules being counted.
        /// </summary>
        private readonly IEnumerable<IFilter<TicketAssignment>> _filters;
        private readonly ITicketAssignmentRepository _ticketAssignmentRepository;

        /// <summary>
        /// Stores the arguments as given; nothing is queried until BuildStats.
        /// </summary>
        public TicketAssignmentFilterStatsBuilder(
            ITicketAssignmentRepository ticketAssignmentRepository,
            IEnumerable<Expression<Func<TicketAssignment, bool>>> conditions,
            IEnumerable<IFilter<TicketAssignment>> filters,
            KeyValuePair<FilterType, List<Filter>> filterGroup)
        {
            _ticketAssignmentRepository = ticketAssignmentRepository;
            _conditions = conditions;
            _filters = filters;
            _filterGroup = filterGroup;
        }

        public IEnumerable<KeyValuePair<Guid, int>> BuildStats()
        {
            switch (_filterGroup.Key.TicketAssignmentFilterType)
            {
                case TicketAssignmentFilterType.Status:
                    return BuildStatusStarts();
                case TicketAssignmentFilterType.Category:
                    return BuildCategoryStats();
                case TicketAssignmentFilterType.Department:
                    return BuildDepartmentStats();
                case TicketAssignmentFilterType.User:
                    return BuildUserStats();
                default:
                    // Any other filter type has no counting method here, so it throws.
                    throw new ArgumentOutOfRangeException("Invalid ticket assignment filter type");
            }
        }

        private IEnumerable<KeyValuePair<Guid, int>> BuildCategoryStats()
        {
            // ToList runs the query once, so the counts below work on the same in-memory rules.
            var items = GetCategoryFilterToStatistics().ToList();

            var allCategoryFiltersCount =
                items.Count(ta => ta.QuantifierTicketAssignment == QuantifierTicketAssignment.All);

            // Maps each category Id to the number of rule/category pairs that name it. A category
            // that no rule lists gets no key, which the lookup below treats as zero.
            var categoryStats = items
                .SelectMany(ta => ta.TicketAssignmentConditions.OfType<CategoryTicketAssignmentCondition>()
                    .SelectMany(x => x.Categories).Select(c => new { ticketAssignmentId = ta.Id, categoryId = c.Id }))
                .GroupBy(x => x.categoryId)
                .Select(grouping => new { grouping.Key, Count = grouping.Count() })
                .ToDictionary(grouping => grouping.Key, grouping => grouping.Count);

            // Each category's count is the rules that list it plus every All rule, which is added
            // to every option. Example: 3 All rules and category X listed by 2 rules gives X a
            // count of 5. The grouping counts rule/category pairs, so a rule listing X in two
            // conditions adds 2.
            var categoriesWithCountingTickets = _filterGroup.Value.OfType<TicketAssignmentCategoryFilter>()
                .Where(f => f.Category != null)
                .ToDictionary(f => f.Id, f =>
                    categoryStats.ContainsKey(f.Category.Id)
                        ? categoryStats[f.Category.Id] + allCategoryFiltersCount
                        : allCategoryFiltersCount);

            // Single throws unless exactly one filter has WithCategory set. Its entry is
            // overwritten by indexer: Selected rules with no category at all. A WithCategory filter
            // with a Category set loses the count it got above.
            var filterWithCategory = _filterGroup.Value.OfType<TicketAssignmentCategoryFilter>().Single(f => f.WithCategory);
            // If the WithCategory filter has no Category, it was skipped above, and this indexer
            // adds it as a new entry.
            categoriesWithCountingTickets[filterWithCategory.Id] = items
                .Where(c => c.QuantifierTicketAssignment == QuantifierTicketAssignment.Selected &&
                            !c.TicketAssignmentConditions.OfType<CategoryTicketAssignmentCondition>()
                                .SelectMany(x => x.Categories).Any()).Select(c => c.Id).Count();

            // A filter with no Category and WithCategory unset gets no entry. ToDictionary throws
            // if two filters share an Id.
            return categoriesWithCountingTickets;
        }

        private IEnumerable<KeyValuePair<Guid, int>> BuildDepartmentStats()
        {
            // ToList so the several counts below reuse one query result.
            var filtered = GetDepartmentFilterToStatistics().ToList();

            // The base added to every department: all All rules, plus Selected rules with a department
            // condition whose AssignmentDepartmentCondition is the enum default.
            var allDepartmentsFiltersCount = filtered.Count(ta =>
                ta.QuantifierTicketAssignment == QuantifierTicketAssignment.All ||
                ta.QuantifierTicketAssignment == QuantifierTicketAssignment.Selected &&
                ta.TicketAssignmentConditions.OfType<DepartmentTicketAssignmentCondition>().Any(x =>
                    x.AssignmentDepartmentCondition ==
                    default(TicketAssignmentDepartmentCondition)));

            // Built like the category tally: rule/department pairs grouped by department Id.
            var departmentStats = filtered
                .SelectMany(ta => ta.TicketAssignmentConditions.OfType<DepartmentTicketAssignmentCondition>()
                    .SelectMany(x => x.Departments)
                    .Select(d => new { ticketAssignmentId = ta.Id, departmentId = d.Id }))
                .GroupBy(x => x.departmentId)
                .Select(grouping => new { grouping.Key, Count = grouping.Count() })
                .ToDictionary(grouping => grouping.Key, grouping => grouping.Count);

            // Example: a base of 3 and department X named by 2 rule/department pairs gives X's
            // filter 5. A department that no rule names gets only the base.
            var departments = _filterGroup.Value.OfType<TicketAssignmentDepartmentFilter>().Where(f => f.Department != null).ToDictionary(
                f => f.Id,
                f => departmentStats.ContainsKey(f.Department.Id)
                    ? departmentStats[f.Department.Id] + allDepartmentsFiltersCount
                    : allDepartmentsFiltersCount);

            // Only a WithDepartment of exactly false matches here; null does not, and Single
            // throws unless exactly one filter matches. Its count is All rules plus rules with an
            // IsNotSet or IsNotSetOrSetAndEqual condition.
            var filterWithDepartmentFalse = _filterGroup.Value.OfType<TicketAssignmentDepartmentFilter>()
                .Single(f => f.WithDepartment == false);
            departments[filterWithDepartmentFalse.Id] = filtered.Count(ta =>
                ta.QuantifierTicketAssignment == QuantifierTicketAssignment.All || ta.TicketAssignmentConditions
                    .OfType<DepartmentTicketAssignmentCondition>().Any(x =>
                        x.AssignmentDepartmentCondition == TicketAssignmentDepartmentCondition.IsNotSet ||
                        x.AssignmentDepartmentCondition ==
                        TicketAssignmentDepartmentCondition.IsNotSetOrSetAndEqual));

            // GetValueOrDefault treats a null WithDepartment as false, so only an explicit true
            // matches. This entry counts Selected rules that have no department condition.
            var filterWithDepartmentTrue = _filterGroup.Value.OfType<TicketAssignmentDepartmentFilter>().Single(f => f.WithDepartment.GetValueOrDefault());

            departments[filterWithDepartmentTrue.Id] = filtered.Count(
                ta => ta.QuantifierTicketAssignment == QuantifierTicketAssignment.Selected &&
                      !ta.TicketAssignmentConditions.OfType<DepartmentTicketAssignmentCondition>().Any());

            // A filter with no Department and a null WithDepartment gets no entry. The two
            // WithDepartment filters are keyed even if they have no Department.
            return departments;
        }

        private IEnumerable<KeyValuePair<Guid, int>> BuildStatusStarts()
        {
            // Groups the fetched rules by IsActive. Example: 4 active rules and 1 inactive rule
            // give { true: 4, false: 1 }.
            var statusStats = GetStatusFilterToStatistics().GroupBy(ta => ta.IsActive).Select(grouping => new
            {
                grouping.Key,
                Count = grouping.Count()
            }).ToDictionary(grouping => grouping.Key, grouping => grouping.Count);

            // An option whose IsActiveTicketAssignment value has no rules gets 0, e.g. the false
            // option when every rule is active.
            return _filterGroup.Value.OfType<TicketAssignmentStatusFilter>().ToDictionary(f => f.Id,
                f => statusStats.ContainsKey(f.IsActiveTicketAssignment) ? statusStats[f.IsActiveTicketAssignment] : 0);
        }
        private IEnumerable<KeyValuePair<Guid, int>> BuildUserStats()
        {
            // Same pattern as the status count, but rules are grouped by whether their User is
            // enabled.
            var statusStats = GetUserFilterToStatistics().GroupBy(x => x.User.Enabled).Select(grouping => new
            {
                grouping.Key,
                Count = grouping.Count()
            }).ToDictionary(grouping => grouping.Key, grouping => grouping.Count);

            // Each option takes the count for its UserEnabled value, or 0 when no rule has that
            // value.
            return _filterGroup.Value.OfType<TicketAssignmentEnabledUserFilter>().ToDictionary(f => f.Id,
                f => statusStats.ContainsKey(f.UserEnabled) ? statusStats[f.UserEnabled] : 0);
        }

        /// <summary>
        /// Drops the two category filter types, so all rules are counted regardless of category and
        /// each category option can be looked up.
        /// </summary>
        private IQueryable<TicketAssignment> GetCategoryFilterToStatistics()
        {
            return GetItemsToStatisticsOfType(TicketAssignmentFilterType.Category,
                typeof(CategoryIdFilter),
                typeof(NoConditionCategoryFilter));
        }

        /// <summary>
        /// Drops the three department filter types for the same reason as the category query.
        /// </summary>
        private IQueryable<TicketAssignment> GetDepartmentFilterToStatistics()
        {
            return GetItemsToStatisticsOfType(TicketAssignmentFilterType.Department,
                typeof(DepartmentFilter),
                typeof(DepartmentFilterEqual),
                typeof(WithoutDepartmentFilter));
        }

        /// <summary>
        /// Matches on exact runtime type, so a subclass of a listed type is kept. If no types are
        /// listed, every filter is kept.
        /// </summary>
        private IQueryable<TicketAssignment> GetItemsToStatisticsOfType(TicketAssignmentFilterType type, params Type[] withoutFilters)
        {
            var filtered =
                _filters.Where(filter => !withoutFilters.Any(withoutFilter => filter.GetType().Equals(withoutFilter)));

            // A new service is created per query. The type argument is passed on as given, so how
            // it is used depends on that service.
            return new FilteringTicketAsigmnentsForStatsService(_ticketAssignmentRepository)
                .GetItems(_conditions, filtered, type);
        }

        /// <summary>
        /// Drops both active-state filter types, so active and inactive rules are both counted.
        /// </summary>
        private IQueryable<TicketAssignment> GetStatusFilterToStatistics()
        {
            return GetItemsToStatisticsOfType(TicketAssignmentFilterType.Status,
                typeof(IsActiveFilter),
                typeof(TicketAssignmentActiveFilter));
        }
        /// <summary>
        /// Drops the user-enabled filter, so rules for both enabled and disabled users are counted.
        /// </summary>
        private IQueryable<TicketAssignment> GetUserFilterToStatistics()
        {
            return GetItemsToStatisticsOfType(TicketAssignmentFilterType.User,
                typeof(UserActiveFilter));
        }
    }
}
