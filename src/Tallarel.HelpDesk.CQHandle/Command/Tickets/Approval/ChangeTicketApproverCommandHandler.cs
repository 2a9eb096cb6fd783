/*
 * Puts a different user into one numbered position of a ticket's approval path. The user is loaded
 * first. A deleted user, a disabled user, or a user who already sits at another position in the
 * path is rejected with an exception, and so is an order that matches no position. The position's
 * earlier user, message flag and result are kept, and the position is then reset to the new user
 * with no message sent and a Pending result. TicketUpdated records a TicketApproverChangedEvent
 * with the recalculated final decision event. A bus event then carries snapshots of the position
 * before and after the change.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.Domain;
using Tallarel.HelpDesk.App.Extensions.Tickets.Approval;
using Tallarel.HelpDesk.CQHandle.Command.Tickets.Approval.Base;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Command.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Interface.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.HelpDesk.CQHandle.Command.Tickets.Approval
{
    public class ChangeTicketApproverCommandHandler : TicketApprovalPathBaseCommandHandler<ChangeTicketApproverCommand>
	{
		public ChangeTicketApproverCommandHandler(IApprovalContext approvalContext, ITicketRepository ticketRepository, ILocalUserContext localUserContext, IEventBus eventBus, IOriginContext originContext)
			: base(approvalContext, ticketRepository, localUserContext, eventBus, originContext)
		{ }

		protected override Guid TicketId(ChangeTicketApproverCommand cmd)
		{
			return cmd.TicketId;
		}

		protected override async Task<bool> RunCommand(ChangeTicketApproverCommand cmd, Tallarel.Helpdesk.DomainModel.Tickets.Ticket ticket)
		{
			var approveUser = await _localUserContext.GetUser(cmd.UserId);
			var positionOrder = cmd.PositionOrder;

			// The deleted check comes before the enabled check, so a user who is both deleted and
			// disabled is reported as not found rather than inactive.
			if (approveUser.Deleted)
			{
				throw new NotFoundException<User>();
			}

			if (!approveUser.Enabled)
			{
				throw new MethodNotAllowedException("User is inactive");
			}

			// Positions without a user are skipped, and so is the target position itself.
			// Assigning the user who already holds this same position is therefore allowed, and it
			// still resets that position.
			if (ticket.Approvers.Any(p => p.Order != positionOrder && p.User != null && p.User.Id == cmd.UserId))
			{
				throw new MethodNotAllowedException("User is already present in approval path!");
			}

			// SingleOrDefault throws if two positions share this order. If no position has it, the
			// result is null and NotFoundException follows.
			var approvePosition = ticket.Approvers.SingleOrDefault(p => p.Order == positionOrder);
			if (approvePosition == null)
			{
				throw new NotFoundException<TicketApprovalPathPosition>();
			}

			// These three values are captured before the position is overwritten, because the
			// OldPosition snapshot is built from them afterwards.
			var prevUser = approvePosition.User;
			var prevMessageHasBeenSent = approvePosition.MessageHasBeenSent;
			var prevDecisionResult = approvePosition.Result;

			approvePosition.User = approveUser;
			// A new approver starts over: no message has been sent and the decision is Pending,
			// whatever the earlier user had decided.
			approvePosition.MessageHasBeenSent = false;
			approvePosition.Result = ApprovalResultType.Pending;

			TicketEvent finalDecisionEvent = null;

			Guid ticketEventId = TicketUpdated(ticket, new TicketApproverChangedEvent(_originContext.Origin, ticket, approveUser, prevUser),
				finalDecisionEvent = ticket.CalcFinalDecisionTicketEvent());

			// Both snapshots share the same Order; only the approver, message flag and result
			// differ. For example, if position 2 held user A with its message sent, OldPosition
			// reads A, true, 2 and A's result, and NewPosition reads the new user, false, 2,
			// Pending.
			_eventBus.Trigger(new TicketApprovePathEvent(ticketEventId, TicketApprovePathEventTypeEnum.TicketApproverChanged, finalDecisionEvent?.Id, _originContext.Origin)
							  {
								  OldPosition = new TicketApprovePathEventPositionSnapshot
												{
													ApproverId           = prevUser?.Id,
													MessageHasBeenSent   = prevMessageHasBeenSent,
													Order                = approvePosition.Order,
													Result               = prevDecisionResult
												},
								  NewPosition = new TicketApprovePathEventPositionSnapshot
												{
													ApproverId           = approvePosition.User.Id,
													MessageHasBeenSent   = approvePosition.MessageHasBeenSent,
													Order                = approvePosition.Order,
													Result               = approvePosition.Result
												}
							  });
			return true;
		}
	}
}
