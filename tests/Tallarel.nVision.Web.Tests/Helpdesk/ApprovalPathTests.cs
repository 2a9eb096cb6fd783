using System;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.HelpDesk.App.Extensions.Tickets.Approval;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// How a ticket's approval decision shows in the ticket views' approval filter.
    /// </summary>
    public class ApprovalPathTests
    {
        [Fact]
        public void TicketWithoutApprovalPath_ShowsNone_AndTheNoneFilterLooksForPendingDecisions()
        {
            // No approval path (null) shows as None, but None looks for Pending, not for null, so
            // the two mappings are not inverses.
            Assert.Equal(ApprovalResultTypeFilter.None, ((ApprovalResultType?)null).ToFilter());
            Assert.Equal(ApprovalResultTypeFilter.Rejected, ((ApprovalResultType?)ApprovalResultType.Rejected).ToFilter());
            Assert.Equal(ApprovalResultType.Pending, ApprovalResultTypeFilter.None.ToEntity());
            Assert.Equal(ApprovalResultType.NoDecision, ApprovalResultTypeFilter.NoDecision.ToEntity());
            // 9 is no defined filter value and throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => ((ApprovalResultTypeFilter)9).ToEntity());
        }

        [Fact]
        public void AllMustAgree_DecidesOnceEveryoneAccepted_OneRejectionRejects_AndAnUndoWithdraws()
        {
            var first = new TicketApprovalPathPosition { Result = ApprovalResultType.Pending };
            var second = new TicketApprovalPathPosition { Result = ApprovalResultType.Pending };
            var ticket = new Ticket { ApprovalPathType = ApprovalPathTypeEnum.All, Approvers = { first, second } };

            first.Result = ApprovalResultType.Accepted;
            // Under All, one acceptance out of two decides nothing.
            Assert.Null(ticket.CalcFinalDecisionTicketEvent());
            second.Result = ApprovalResultType.Accepted;
            Assert.IsType<TicketAcceptedEvent>(ticket.CalcFinalDecisionTicketEvent());
            Assert.Equal(ApprovalResultType.Accepted, ticket.ApprovalDecisionResult);
            // A second call with nothing changed returns null, since the decision matches the
            // stored result. An event comes only on a change.
            Assert.Null(ticket.CalcFinalDecisionTicketEvent());
            second.Result = ApprovalResultType.Rejected;
            // One rejection overturns an accepted decision.
            Assert.IsType<TicketRejectedEvent>(ticket.CalcFinalDecisionTicketEvent());
            second.Result = ApprovalResultType.Pending;
            // Going back to pending withdraws the decision rather than leaving it rejected.
            Assert.IsType<TicketDecisionWithdrawnEvent>(ticket.CalcFinalDecisionTicketEvent());
        }

        [Fact]
        public void AnySpecifiedApprover_AcceptsAlone_ButRejectionNeedsEveryone()
        {
            var first = new TicketApprovalPathPosition { Result = ApprovalResultType.Rejected };
            var second = new TicketApprovalPathPosition { Result = ApprovalResultType.Pending };
            var ticket = new Ticket { ApprovalPathType = ApprovalPathTypeEnum.Specified, Approvers = { first, second } };

            // Under Specified, one rejection plus one pending position stays pending. A single
            // acceptance is enough, but a rejection needs every position.
            Assert.Equal(ApprovalResultType.Pending, ticket.GetRecalculatedApprovalPathResult());
            second.Result = ApprovalResultType.Accepted;
            Assert.Equal(ApprovalResultType.Accepted, ticket.GetRecalculatedApprovalPathResult());
            second.Result = ApprovalResultType.Rejected;
            Assert.Equal(ApprovalResultType.Rejected, ticket.GetRecalculatedApprovalPathResult());
            // With no approvers at all, the result is Pending.
            Assert.Equal(ApprovalResultType.Pending, new Ticket { ApprovalPathType = ApprovalPathTypeEnum.All }.GetRecalculatedApprovalPathResult());
        }
    }
}
