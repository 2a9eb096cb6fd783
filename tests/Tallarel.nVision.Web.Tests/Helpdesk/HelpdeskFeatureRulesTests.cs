/*
 * Checks Helpdesk rules that need no database. Ticket-assignment rules, tickets and filters are
 * built in memory, and each filter's Filter expression is applied to a LINQ-to-objects query of
 * them. The remaining tests check role-change flags, chat group permission, the order in which
 * status filters are listed, and how search phrases are pulled out of markup. Static users and
 * small helpers build the inputs, so each test depends only on the objects it creates.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Users;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.CustomFiltering.Ordering;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.TicketAssignments.Filters;
using Tallarel.Helpdesk.Tickets.Extensions;
using Tallarel.Helpdesk.Tickets.Filters.TicketFilters;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.DomainEvents;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// Rules of the helpdesk feature modules: assignment rules, ticket filters and visibility,
    /// user roles and chat permissions, filter ordering.
    /// </summary>
    public class HelpdeskFeatureRulesTests
    {
        /// <summary>
        /// The Id values only tell these users apart; none of them is stored anywhere.
        /// </summary>
        private static readonly User Admin = new User { Id = 1, UserRoleHd = UserRoleHd.Admin };
        private static readonly User Agent = new User { Id = 2, UserRoleHd = UserRoleHd.Agent };
        private static readonly User EndUser = new User { Id = 3, UserRoleHd = UserRoleHd.EndUser };

        [Fact]
        public void AssignmentRules_MatchATicketsDepartment_OrTheAbsenceOfOne()
        {
            // All matches every ticket. Selected with no condition is kept by both filters. Only
            // the department conditions tell the filters apart.
            var all = Rule(QuantifierTicketAssignment.All);
            var department7 = Rule(QuantifierTicketAssignment.Selected, Departments(TicketAssignmentDepartmentCondition.IsSetAndEqual, 7));
            var department8 = Rule(QuantifierTicketAssignment.Selected, Departments(TicketAssignmentDepartmentCondition.IsSetAndEqual, 8));
            var noDepartment = Rule(QuantifierTicketAssignment.Selected, Departments(TicketAssignmentDepartmentCondition.IsNotSet));
            var unconditioned = Rule(QuantifierTicketAssignment.Selected);
            var rules = new[] { all, department7, department8, noDepartment, unconditioned }.AsQueryable();

            // For department 7, the rule for department 8 and the rule requiring no department
            // drop out, e.g. five rules in and three out.
            Assert.Equal(new[] { all, department7, unconditioned }, rules.Where(new DepartmentFilterEqual(new[] { 7 }).Filter));
            // Without a department, both equal-to rules drop out, and all, the no-department rule
            // and the unconditioned rule remain.
            Assert.Equal(new[] { all, noDepartment, unconditioned }, rules.Where(new WithoutDepartmentFilter().Filter));
        }

        [Fact]
        public void ApprovalDecisionFilter_NoneMeansTicketsWithoutApprovalPath()
        {
            var withoutPath = NewTicket(EndUser);
            var pending = NewTicket(EndUser);
            // Giving a ticket a decision result is what puts it outside None.
            pending.ApprovalDecisionResult = ApprovalResultType.Pending;
            var tickets = new[] { withoutPath, pending }.AsQueryable();

            Assert.Equal(new[] { withoutPath }, tickets.Where(new ApprovalDecisionFilter(new[] { ApprovalResultTypeFilter.None }).Filter));
            // Passing false keeps the complement of the same selection, here the pending ticket.
            Assert.Equal(new[] { pending }, tickets.Where(new ApprovalDecisionFilter(new[] { ApprovalResultTypeFilter.None }, false).Filter));
        }

        [Fact]
        public void VisibilityLimitation_BasicModeShowsOnlyTheUsersOwnTickets()
        {
            // An Admin role does not widen visibility; the Basic mode alone limits the admin to
            // tickets it requested.
            var admin = new User { Id = 10, UserRoleHd = UserRoleHd.Admin, TicketVisibilitySettings = new UserTicketVisibilitySettings { Mode = TicketVisibilityMode.Basic } };
            var own = NewTicket(admin);
            var others = NewTicket(EndUser);
            var tickets = new[] { own, others }.AsQueryable();

            Assert.Equal(new[] { own }, tickets.Where(new TicketVisibilityLimitationFilter(admin, null, null).Filter));
            // The filter is built again after the mode changes, and with All both tickets pass.
            admin.TicketVisibilitySettings.Mode = TicketVisibilityMode.All;
            Assert.Equal(new[] { own, others }, tickets.Where(new TicketVisibilityLimitationFilter(admin, null, null).Filter));
        }

        [Fact]
        public void RoleChange_DegradesOrPromotesBetweenEndUserAndSupport()
        {
            // A move between end user and a support role counts as a degrade or a promote. A move
            // between two support roles, Admin to Agent, is not a degrade.
            Assert.True(new UserRoleChanged(1, UserRoleHd.Agent, UserRoleHd.EndUser).UserDegraded);
            Assert.True(new UserRoleChanged(1, UserRoleHd.EndUser, UserRoleHd.Admin).UserPromoted);
            Assert.False(new UserRoleChanged(1, UserRoleHd.Admin, UserRoleHd.Agent).UserDegraded);
        }

        [Fact]
        public void ChatPermission_DeniedUsersAndAdminsLimitedToSupportStayOutOfGroups()
        {
            // A Denied user is refused whatever its role. OnlySupport keeps an admin out but lets
            // an agent be added.
            Assert.False(new User { ChatPermission = ChatPermission.Denied }.CanBeAddedToGroup(Admin));
            Assert.False(new User { UserRoleHd = UserRoleHd.Admin, ChatPermission = ChatPermission.OnlySupport }.CanBeAddedToGroup(Admin));
            Assert.True(new User { UserRoleHd = UserRoleHd.Agent, ChatPermission = ChatPermission.OnlySupport }.CanBeAddedToGroup(Admin));
        }

        [Fact]
        public void TicketStatusFilters_AreListedInWorkflowOrder()
        {
            // The statuses are fed in shuffled so that the ordering service alone sets the result.
            var statuses = new[] { TicketStatus.Closed, TicketStatus.New, TicketStatus.InApproval, TicketStatus.Suspended, TicketStatus.Solved, TicketStatus.Open };
            var ordered = new FilterOrderingService().OrderFilters(statuses.Select(s => new TicketStatusFilter(s)));

            // Expected order: New, Open, Suspended, InApproval, Solved, Closed.
            Assert.Equal(new[] { TicketStatus.New, TicketStatus.Open, TicketStatus.Suspended, TicketStatus.InApproval, TicketStatus.Solved, TicketStatus.Closed },
                ordered.Cast<TicketStatusFilter>().Select(f => f.TicketStatus).ToArray());
        }

        [Fact]
        public void SearchPhrases_AreTheContentsPlainText()
        {
            // Tags are dropped, block boundaries become spaces and &amp; is decoded to &.
            Assert.Equal("Printer jam on floor 2 & 3", "<p>Printer <b>jam</b></p><p>on floor 2 &amp; 3</p>".ExtractSearchPhrases());
        }

        /// <summary>
        /// Each rule is assigned to Agent, with the conditions given both to the constructor and as
        /// a list.
        /// </summary>
        private static TicketAssignment Rule(QuantifierTicketAssignment quantifier, params TicketAssignmentCondition[] conditions) =>
            new TicketAssignment(Agent, true, quantifier, conditions) { TicketAssignmentConditions = conditions.ToList() };

        /// <summary>
        /// The department names are just "d" plus the id, e.g. "d7".
        /// </summary>
        private static DepartmentTicketAssignmentCondition Departments(TicketAssignmentDepartmentCondition condition, params int[] ids) =>
            new DepartmentTicketAssignmentCondition
            {
                AssignmentDepartmentCondition = condition,
                Departments = ids.Select(id => new Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.Department(id, "d" + id)).ToList()
            };

        /// <summary>
        /// The requester is also the creator, with Agent as the third user.
        /// </summary>
        private static Ticket NewTicket(User requester) =>
            new Ticket(requester, requester, "s", "d", new Category("c"), new Priority(), Agent);
    }
}
