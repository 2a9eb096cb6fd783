/*
 * Records one approver's decision on a ticket's approval path, or withdraws that decision back to
 * Pending. The approver position is found either by its order or by its user. The code then checks
 * the request against the ticket and path state and gives the new result to every position that
 * user holds. The decision event, an optional comment event and the final-decision event go to
 * TicketUpdated together, and the returned ticket id is published on the event bus with before and
 * after snapshots of the position. RunCommand returns false and changes nothing when the decision
 * is already the requested one.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.Availabilities;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.HelpDesk.App.Extensions.Tickets;
using Tallarel.HelpDesk.App.Extensions.Tickets.Approval;
using Tallarel.HelpDesk.CQHandle.Command.Tickets.Approval.Base;
using Tallarel.HelpDesk.CQHandle.Result;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Command.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Interface.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.HelpDesk.Domain.Requests;
using Tallarel.HelpDesk.Domain.Response;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.Tickets.Extensions;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using Tallarel.Core.Domain.Model.Utils.Time;

namespace Tallarel.HelpDesk.CQHandle.Command.Tickets.Approval
{
    public class MakeDecisionCommandHandler : TicketApprovalPathBaseCommandHandler<MakeDecisionCommand>
    {
        public MakeDecisionCommandHandler(
            IApprovalContext approvalContext,
            ITicketRepository ticketRepository,
            ILocalUserContext localUserContext,
            IEventBus eventBus,
            IOriginContext originContext) : base(
            approvalContext,
            ticketRepository,
            localUserContext,
            eventBus,
            originContext)
        {
        }

        /// <summary>
        /// Exactly one way of finding the position must be given: both missing or both set is
        /// rejected before the base validation runs.
        /// </summary>
        protected override Task Validate(MakeDecisionCommand cmd)
        {
            if (!cmd.UserId.HasValue && !cmd.PositionOrder.HasValue)
                throw new ArgumentException<MakeDecisionCommand>("One of params is required: UserId, PositionOrder");
            if (cmd.UserId.HasValue && cmd.PositionOrder.HasValue)
                throw new ArgumentException<MakeDecisionCommand>(
                    "Only one param should be set: UserId or PositionOrder");

            return base.Validate(cmd);
        }

        protected override Guid TicketId(MakeDecisionCommand cmd) => cmd.TicketId;

        protected override Task<bool> RunCommand(MakeDecisionCommand cmd, Ticket ticket)
        {
            TicketApprovalPathPosition position = null;
            if (cmd.PositionOrder.HasValue)
                position = ticket.Approvers.SingleOrDefault(p => p.Order == cmd.PositionOrder.Value);

            // A position with no user cannot match this lookup, but the lookup by order can return
            // one, and the check below rejects it.
            if (cmd.UserId.HasValue)
                position = ticket.Approvers.SingleOrDefault(p => p.User != null && p.User.Id == cmd.UserId.Value);

            if (position == null)
                throw new NotFoundException<TicketApprovalPathPosition>();

            if (position.User == null)
                throw new MethodNotAllowedException("Approver is unknown!");

            // Setting the same result again is a no-op, so no events are raised for a repeated
            // click.
            if (position.Result == cmd.Decision) return Task.FromResult(false);

            // Going back to Pending is a withdrawal. It only needs the Admin/Agent role check on
            // the origin, and none of the ticket-state checks in the other branch apply to it.
            if (cmd.Decision == ApprovalResultType.Pending)
            {
                var isHdOperator = _originContext.HasRole(UserRoleHd.Admin, UserRoleHd.Agent);
                if (!isHdOperator)
                    throw new ForbiddenException("Unable to withdrawn decision");
            }
            else
            {
                // Taking a decision needs all three, in this order: the path as a whole has no
                // final result yet, this position is still Pending, and the ticket is InApproval.
                // Switching Accepted to Rejected therefore takes a withdrawal to Pending first.
                if (ticket.ApprovalDecisionResult != ApprovalResultType.Pending)
                    throw new MethodNotAllowedException("Approval path decision is already taken");

                if (position.Result != ApprovalResultType.Pending)
                    throw new MethodNotAllowedException(
                        "Changing decision is valid only for positions in pending state");
                
                if (ticket.Status != TicketStatus.InApproval)
                    throw new TicketInIncorrectStateException(
                        "Ticket has to be in InApproval state to proceed with this action");
            }

            // The old result is kept for two uses: the withdrawal event needs to know whether an
            // acceptance was withdrawn, and the OldPosition snapshot needs it too.
            var prevDecision = position.Result;
            position.Result = cmd.Decision;

            var userId = position.User.Id;
            // A user placed at several orders decides once for all of them, e.g. a user at orders
            // 1 and 3 accepting through order 1 marks both Accepted.
            foreach (var tap in ticket.Approvers.Where(u => u.User != null && u.User.Id == userId))
                tap.Result = cmd.Decision;

            TicketEvent decisionEvent = null;
            // Accepted and Rejected raise the same event type and differ only in the boolean flag.
            // Any other enum value throws after the positions were already changed in memory.
            switch (cmd.Decision)
            {
                case ApprovalResultType.Pending:
                    decisionEvent = new ApproverDecisionWithdrawnEvent(_originContext.Origin, ticket, position.User,
                        prevDecision == ApprovalResultType.Accepted, SystemTime.UtcNow);
                    break;
                case ApprovalResultType.Accepted:
                    decisionEvent =
                        new ApproverDecisionTakenEvent(_originContext.Origin, ticket, position.User, true,
                            SystemTime.UtcNow);
                    break;
                case ApprovalResultType.Rejected:
                    decisionEvent =
                        new ApproverDecisionTakenEvent(_originContext.Origin, ticket, position.User, false,
                            SystemTime.UtcNow);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            TicketEvent commentEvent = null;
            // A blank or whitespace comment adds no comment event, so this array entry stays null.
            if (!string.IsNullOrWhiteSpace(cmd.Content))
            {
                commentEvent = new TicketCommentAddedEvent(
                    _originContext.Origin,
                    ticket,
                    content: cmd.Content,
                    contentSearchPhrases: cmd.Content.ExtractSearchPhrases());
            }

            TicketEvent finalDecisionEvent = null;
            // The final decision is computed inside the array initializer, after the position
            // results were updated, so it reflects the new decision. Assigning it to a variable
            // lets its Id go into the bus event.
            var ticketId = TicketUpdated(ticket, new[] {decisionEvent, commentEvent, finalDecisionEvent = ticket.CalcFinalDecisionTicketEvent() });

            // The two snapshots differ only in Result, which carries the result before and after
            // this change.
            _eventBus.Trigger(new TicketApprovePathEvent(ticketId, TicketApprovePathEventTypeEnum.MakeDecision, finalDecisionEvent?.Id, _originContext.Origin) { OldPosition = new TicketApprovePathEventPositionSnapshot { ApproverId = position.User.Id, MessageHasBeenSent = position.MessageHasBeenSent, Order = position.Order, Result = prevDecision }, NewPosition = new TicketApprovePathEventPositionSnapshot { ApproverId = position.User.Id, MessageHasBeenSent = position.MessageHasBeenSent, Order = position.Order, Result = position.Result } });

            // True marks a real change, in contrast to the early false for an unchanged decision.
            return Task.FromResult(true);
        }
    }
}
