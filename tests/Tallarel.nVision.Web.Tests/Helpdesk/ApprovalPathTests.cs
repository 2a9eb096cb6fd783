/*
 * Checks the approval logic of tickets in memory, with no database or service. It covers the
 * mapping between a ticket's approval result and the approval filter of the ticket views, and the
 * final decision for the "All" and "Specified" path types. It also covers the command handler that
 * records a change of path type. The decision tests build a Ticket from TicketApprovalPathPosition
 * objects, change a position's Result, and recalculate. Each assertion therefore depends on the
 * state the previous steps left on the ticket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.HelpDesk.App.Extensions.Tickets.Approval;
using Tallarel.HelpDesk.CQHandle.Command.Tickets.Approval;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Command.Tickets;
using Tallarel.HelpDesk.Domain.Command.Tickets.Approval;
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
            // A missing result (null) maps to the None filter, while a real result such as
            // Rejected maps to the filter of the same name.
            Assert.Equal(ApprovalResultTypeFilter.None, ((ApprovalResultType?)null).ToFilter());
            Assert.Equal(ApprovalResultTypeFilter.Rejected, ((ApprovalResultType?)ApprovalResultType.Rejected).ToFilter());
            // The mapping back does not mirror the first one: None turns into Pending, so a view
            // filtered by None finds tickets still waiting for a decision.
            Assert.Equal(ApprovalResultType.Pending, ApprovalResultTypeFilter.None.ToEntity());
            Assert.Equal(ApprovalResultType.NoDecision, ApprovalResultTypeFilter.NoDecision.ToEntity());
            // A value outside the named filter members is refused with ArgumentOutOfRangeException
            // instead of being passed through.
            Assert.Throws<ArgumentOutOfRangeException>(() => ((ApprovalResultTypeFilter)9).ToEntity());
        }

        [Fact]
        public void AllMustAgree_DecidesOnceEveryoneAccepted_OneRejectionRejects_AndAnUndoWithdraws()
        {
            // Both positions start Pending. The ticket holds these same objects through the
            // Approvers initializer, so later changes to first and second are what the
            // calculations see.
            var first = new TicketApprovalPathPosition { Result = ApprovalResultType.Pending };
            var second = new TicketApprovalPathPosition { Result = ApprovalResultType.Pending };
            var ticket = new Ticket { ApprovalPathType = ApprovalPathTypeEnum.All, Approvers = { first, second } };

            first.Result = ApprovalResultType.Accepted;
            // One of two approvals is not yet a decision on an All path, so no event comes back.
            Assert.Null(ticket.CalcFinalDecisionTicketEvent());
            second.Result = ApprovalResultType.Accepted;
            // Once every approver has accepted, an accepted event comes back.
            Assert.IsType<TicketAcceptedEvent>(ticket.CalcFinalDecisionTicketEvent());
            Assert.Equal(ApprovalResultType.Accepted, ticket.ApprovalDecisionResult);
            // The accepted result is now stored on the ticket, so recalculating with nothing
            // changed gives null; an event is produced only when the decision changes.
            Assert.Null(ticket.CalcFinalDecisionTicketEvent());
            second.Result = ApprovalResultType.Rejected;
            // On an All path a single rejection overturns the decision that was already made.
            Assert.IsType<TicketRejectedEvent>(ticket.CalcFinalDecisionTicketEvent());
            second.Result = ApprovalResultType.Pending;
            // Putting the last approver back to Pending withdraws the decision rather than leaving
            // the rejection in place.
            Assert.IsType<TicketDecisionWithdrawnEvent>(ticket.CalcFinalDecisionTicketEvent());
        }

        [Fact]
        public void AnySpecifiedApprover_AcceptsAlone_ButRejectionNeedsEveryone()
        {
            // The test starts with one rejection and one Pending. On a Specified path that is not
            // yet a rejection, because rejecting needs every approver.
            var first = new TicketApprovalPathPosition { Result = ApprovalResultType.Rejected };
            var second = new TicketApprovalPathPosition { Result = ApprovalResultType.Pending };
            var ticket = new Ticket { ApprovalPathType = ApprovalPathTypeEnum.Specified, Approvers = { first, second } };

            Assert.Equal(ApprovalResultType.Pending, ticket.GetRecalculatedApprovalPathResult());
            second.Result = ApprovalResultType.Accepted;
            // A single acceptance is enough on a Specified path, even beside a rejection.
            Assert.Equal(ApprovalResultType.Accepted, ticket.GetRecalculatedApprovalPathResult());
            second.Result = ApprovalResultType.Rejected;
            // Only when both have rejected does the result become Rejected.
            Assert.Equal(ApprovalResultType.Rejected, ticket.GetRecalculatedApprovalPathResult());
            // A ticket with no approvers at all recalculates to Pending.
            Assert.Equal(ApprovalResultType.Pending, new Ticket { ApprovalPathType = ApprovalPathTypeEnum.All }.GetRecalculatedApprovalPathResult());
        }

        [Fact]
        public async System.Threading.Tasks.Task EditingThePathFromAllToSpecified_RecordsAndPublishesATypeChange()
        {
            // The change is made by user 5. The other four handler dependencies are null, so this
            // input must reach FillEntity without using them.
            var origin = new OriginContext { Origin = new Origin(OriginType.User) { User = new Tallarel.Helpdesk.DomainModel.Users.User { Id = 5 } } };
            var ticket = new Ticket { ApprovalPathType = ApprovalPathTypeEnum.All };
            var ticketEvents = new List<TicketEvent>();
            var domainEvents = new List<TicketApprovePathEvent>();
            var cmd = new BaseTicketCommand<AddTicketApprovalPathCommandInput> { Input = new AddTicketApprovalPathCommandInput { ApprovalPathType = ApprovalPathTypeEnum.Specified } };

            // An empty array of positions is passed, so only the path type changes between the old
            // ticket and the input.
            await new AddTicketApprovalPathCommandHandler(null, null, null, null, origin).FillEntity(cmd, ticket, new TicketApprovalPathPosition[0], ticketEvents, domainEvents);

            // Exactly one ticket event is recorded, and it carries both the old and the new type;
            // Single also fails if there are extra events.
            var changed = Assert.IsType<ChangedApprovalTypeEvent>(ticketEvents.Single());
            Assert.Equal(ApprovalPathTypeEnum.All, changed.OldApprovalPathType);
            Assert.Equal(ApprovalPathTypeEnum.Specified, changed.NewApprovalPathType);
            Assert.Equal(TicketApprovePathEventTypeEnum.ChangedApprovalType, domainEvents.Single().Type);
        }
    }
}
