/*
 * Checks the counts shown beside filters, computed by the stats builders over in-memory data. The
 * test class implements both context interfaces itself and passes this to the repositories.
 * Whatever rules or automations a test adds to its InMemoryDbSet properties is therefore exactly
 * what the builders count. xUnit creates a new instance for each test, so every test starts from
 * empty sets. Each builder gets a repository, base expressions, extra filters and one filter
 * group, and its stats are turned into a dictionary keyed by filter Id.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.Automations;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Automations;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketAssignments;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.TicketAssignments;
using Tallarel.HelpDesk.App.Service.Automation.CustomFiltering.Stats;
using Tallarel.nVision.Web.DomainCore;
using Xunit;
using Department = Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.Department;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// The counts shown beside the department filters of the assignment-rule list and the action
    /// filters of the automation list.
    /// </summary>
    public class CustomFilterStatsTests : ITicketAssignmentContext, IAutomationContext
    {
        public IDbSet<TicketAssignment> TicketAssignments { get; } = new InMemoryDbSet<TicketAssignment>();
        public IDbSet<TicketAssignmentCondition> TicketAssignmentConditions { get; } = new InMemoryDbSet<TicketAssignmentCondition>();
        public IDbSet<Automation> Automations { get; set; } = new InMemoryDbSet<Automation>();
        /// <summary>
        /// These two sets return null. The automations in these tests carry their actions in their
        /// own Actions lists instead.
        /// </summary>
        public IDbSet<AutomationAction> AutomationActions => null;
        public IDbSet<AutomationCondition> AutomationConditions => null;
        public IDbSet<AutomationRun> AutomationRuns { get; set; }
        public IDbSet<AutomationActionRun> AutomationActionRuns { get; set; }

        /// <summary>
        /// With no operator the rule gets null conditions, which makes it a rule with no department
        /// condition. With an operator it gets a single department condition with that operator and
        /// the given departments.
        /// </summary>
        private void AddRule(QuantifierTicketAssignment quantifier, TicketAssignmentDepartmentCondition? op = null, params Department[] departments)
        {
            var conditions = op == null ? null : new[] { new DepartmentTicketAssignmentCondition { AssignmentDepartmentCondition = op, Departments = departments.ToList() } };
            TicketAssignments.Add(new TicketAssignment(null, true, quantifier, null, conditions, null));
        }

        [Fact]
        public void DepartmentCounts_AddTheRulesForAllTicketsToEachDepartment_AndCountRulesWithoutDepartment()
        {
            var sales = new Department(1, "Sales");
            var support = new Department(2, "Support");
            // There are four rules: one for all tickets, one for Sales, one whose department must
            // not be set, and a Selected rule with no department condition.
            AddRule(QuantifierTicketAssignment.All);
            AddRule(QuantifierTicketAssignment.Selected, TicketAssignmentDepartmentCondition.IsSetAndEqual, sales);
            AddRule(QuantifierTicketAssignment.Selected, TicketAssignmentDepartmentCondition.IsNotSet);
            AddRule(QuantifierTicketAssignment.Selected);
            // The first two filters select a department. The last two are built from a flag
            // instead, false and true, and count the rules by their lack of a department.
            var salesFilter = new TicketAssignmentDepartmentFilter(sales);
            var supportFilter = new TicketAssignmentDepartmentFilter(support);
            var withoutDepartment = new TicketAssignmentDepartmentFilter(false);
            var noDepartmentCondition = new TicketAssignmentDepartmentFilter(true);
            var group = new KeyValuePair<FilterType, List<Filter>>(new FilterType(TicketAssignmentFilterType.Department),
                new List<Filter> { salesFilter, supportFilter, withoutDepartment, noDepartmentCondition });

            // There are no base expressions and no extra filters, so the counts come from the
            // department group alone.
            var stats = new TicketAssignmentFilterStatsBuilder(new TicketAssignmentRepository(this, null, null, null),
                Enumerable.Empty<System.Linq.Expressions.Expression<System.Func<TicketAssignment, bool>>>(),
                Enumerable.Empty<IFilter<TicketAssignment>>(), group).BuildStats().ToDictionary(s => s.Key, s => s.Value);

            // Sales counts 2, the all-tickets rule plus its own rule. Support has no rule of its
            // own and counts 1 from the all-tickets rule. The false-flag filter counts 2 of the
            // four rules and the true-flag filter counts 1.
            Assert.Equal(2, stats[salesFilter.Id]);
            Assert.Equal(1, stats[supportFilter.Id]);
            Assert.Equal(2, stats[withoutDepartment.Id]);
            Assert.Equal(1, stats[noDepartmentCondition.Id]);
        }

        [Fact]
        public void ActionCounts_CountOnlyTheAutomationsOfTheSuppliedConditions()
        {
            // Both automations have an ExtendTicketSubject action, but only the first is active.
            Automations.Add(new Automation { IsActive = true, Actions = new List<AutomationAction> { new ExtendTicketSubjectAction("[VIP] ") } });
            Automations.Add(new Automation { IsActive = false, Actions = new List<AutomationAction> { new ExtendTicketSubjectAction("[Old] ") } });
            var extendSubject = new AutomationActionFilter(TicketActionType.ExtendTicketSubject);
            var group = new KeyValuePair<FilterType, List<Filter>>(new FilterType(AutomationFilterType.Action), new List<Filter> { extendSubject });

            // The base expression a => a.IsActive limits what is counted, so the filter shows 1
            // and not 2.
            var stats = new AutomationFilterStatsBuilder(new AutomationRepository(this, null, null),
                new Expression<Func<Automation, bool>>[] { a => a.IsActive },
                Enumerable.Empty<IFilter<Automation>>(), group).BuildStats().ToDictionary(s => s.Key, s => s.Value);

            Assert.Equal(1, stats[extendSubject.Id]);
        }
    }
}
