/*
 * Checks that a ticket-view filter from TicketViewQueryFactory, compiled to a delegate and run
 * over in-memory tickets, keeps exactly the expected tickets. Each check builds a factory whose
 * origin is a user origin for Approver. It wraps an operator and its argument users in a view
 * condition, and compares the tickets that pass, in input order, with the expected array.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.CustomFiltering;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// A saved view's conditions select tickets by the operators the model declares.
    /// </summary>
    public class TicketViewQueryTests
    {
        /// <summary>
        /// Approver, with Id 5, is the user whose pending decisions NeedsApproverDecisionFrom and
        /// HasApprover look for, and the origin user of every factory built here.
        /// </summary>
        private static readonly User Approver = new User { Id = 5, UserRoleHd = UserRoleHd.EndUser };
        /// <summary>
        /// Other, with Id 6, fills the first two Ticket constructor arguments of every ticket and
        /// sits second on one approval path.
        /// </summary>
        private static readonly User Other = new User { Id = 6, UserRoleHd = UserRoleHd.Agent };

        /// <summary>
        /// Builds a ticket with the given status and overall decision whose approvers are the given
        /// positions in order; with no positions the list is empty, not null.
        /// </summary>
        private static Ticket TicketInApproval(TicketStatus status, ApprovalResultType? decision, params TicketApprovalPathPosition[] approvers) =>
            new Ticket(Other, Other, "Printer", "", null, null) { Status = status, ApprovalDecisionResult = decision, Approvers = approvers.ToList() };

        private static IEnumerable<Ticket> Select(IEnumerable<Ticket> tickets, ApprovalPathOperator op, params User[] argument)
        {
            // A new factory per call, so nothing carries over between the assertions of a test.
            var factory = new TicketViewQueryFactory(new OriginContext { Origin = new Origin(OriginType.User) { User = Approver } });
            // With no argument users the condition's Argument is an empty list; the filter runs
            // through LINQ to Objects, which keeps the input order that Assert.Equal compares.
            return tickets.Where(factory.GetFilterFunc(new ApprovalPathViewCondition { Operator = op, Argument = argument.ToList() }).Compile());
        }

        [Fact]
        public void ApprovalPathConditions_SelectByPendingApproverAndByDecision()
        {
            // The approver's own position is still pending, so this is the only ticket
            // NeedsApproverDecisionFrom keeps.
            var waitingForApprover = TicketInApproval(TicketStatus.InApproval, ApprovalResultType.Pending,
                new TicketApprovalPathPosition { User = Approver, Result = ApprovalResultType.Pending });
            // The approver has already accepted and the next position is pending: HasApprover and
            // IsPending keep it, NeedsApproverDecisionFrom drops it.
            var approverDecided = TicketInApproval(TicketStatus.InApproval, ApprovalResultType.Pending,
                new TicketApprovalPathPosition { User = Approver, Result = ApprovalResultType.Accepted },
                new TicketApprovalPathPosition { User = Other, Result = ApprovalResultType.Pending });
            // Back to Open with a Rejected decision: kept by HasApprover and IsAcceptedOrRejected
            // only.
            var rejected = TicketInApproval(TicketStatus.Open, ApprovalResultType.Rejected,
                new TicketApprovalPathPosition { User = Approver, Result = ApprovalResultType.Rejected });
            // No decision and no positions, so only IsNotSet keeps it.
            var noPath = TicketInApproval(TicketStatus.Open, null);
            var tickets = new[] { waitingForApprover, approverDecided, rejected, noPath };

            Assert.Equal(new[] { waitingForApprover }, Select(tickets, ApprovalPathOperator.NeedsApproverDecisionFrom, Approver));
            Assert.Equal(new[] { waitingForApprover, approverDecided, rejected }, Select(tickets, ApprovalPathOperator.HasApprover, Approver));
            Assert.Equal(new[] { waitingForApprover, approverDecided }, Select(tickets, ApprovalPathOperator.IsPending));
            Assert.Equal(new[] { rejected }, Select(tickets, ApprovalPathOperator.IsAcceptedOrRejected));
            Assert.Equal(new[] { noPath }, Select(tickets, ApprovalPathOperator.IsNotSet));
        }

        [Fact]
        public void PriorityIsNotWithNoPriorities_MatchesEveryTicket()
        {
            var tickets = new[] { TicketInApproval(TicketStatus.Open, null) };
            var factory = new TicketViewQueryFactory(new OriginContext { Origin = new Origin(OriginType.User) { User = Approver } });

            // An IsNot priority condition that names no priorities keeps every ticket, here one
            // built with both trailing constructor arguments null.
            Assert.Equal(tickets, tickets.Where(factory.GetFilterFunc(new TicketPriorityViewCondition { Operator = PriorityOperator.IsNot }).Compile()));
        }
    }
}
