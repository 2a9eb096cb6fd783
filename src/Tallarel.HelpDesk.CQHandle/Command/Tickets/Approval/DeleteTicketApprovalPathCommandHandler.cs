/*
 * Removes a ticket's whole approval path. The ticket's decision result and path type are set to
 * null. Each approver position is copied into a snapshot, and the positions are then removed from
 * the context set and from the ticket's collection. A TicketApprovalPathDeletedEvent is recorded
 * through TicketUpdated. One Deleted bus event is then raised for each removed position, or a
 * single one without a position when there were none. The task yields true in every case.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.Domain;
using Tallarel.HelpDesk.CQHandle.Command.Tickets.Approval.Base;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Command.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Interface.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;

namespace Tallarel.HelpDesk.CQHandle.Command.Tickets.Approval
{
	public class DeleteTicketApprovalPathCommandHandler : TicketApprovalPathBaseCommandHandler<DeleteTicketApprovalPathCommand>
	{
		public DeleteTicketApprovalPathCommandHandler(IApprovalContext approvalContext, ITicketRepository ticketRepository, ILocalUserContext localUserContext, IEventBus eventBus, IOriginContext originContext)
			: base(approvalContext, ticketRepository, localUserContext, eventBus, originContext)
		{ }

		protected override Guid TicketId(DeleteTicketApprovalPathCommand cmd)
		{
			return cmd.TicketId;
		}

		protected override Task<bool> RunCommand(DeleteTicketApprovalPathCommand cmd, Tallarel.Helpdesk.DomainModel.Tickets.Ticket ticket)
		{
			// Both values are cleared even when the ticket has no approvers, so a path with no
			// positions is still reset.
			ticket.ApprovalDecisionResult = null;
			ticket.ApprovalPathType = null;

			// This stays null when Approvers is null, and that case falls into the single-event
			// branch below.
			TicketApprovePathEventPositionSnapshot[] approvePositionSnapshots = null;
			if (ticket.Approvers != null)
			{
				// The snapshots are built before the removal, because once the collection is
				// cleared there is nothing left to read. ToArray makes them into an array while
				// the positions are still present.
				approvePositionSnapshots = ticket.Approvers.Select(a => new TicketApprovePathEventPositionSnapshot
																		{
																			ApproverId         = a.User?.Id,
																			MessageHasBeenSent = a.MessageHasBeenSent,
																			Order              = a.Order,
																			Result             = a.Result
																		})
												.ToArray();

				// The positions are removed both from the context's set and from the ticket's own
				// collection.
				_approvalContext.TicketApprovalPathPositions.RemoveRange(ticket.Approvers);
				ticket.Approvers.Clear();
			}

			Guid ticketEventId = TicketUpdated(ticket, new TicketApprovalPathDeletedEvent(_originContext.Origin, ticket));

			// For example, three removed positions give three Deleted events that share one
			// ticketEventId and each carry an OldPosition. A null or empty Approvers collection
			// gives one event with no OldPosition.
			if (approvePositionSnapshots == null || approvePositionSnapshots.Length == 0)
				_eventBus.Trigger(new TicketApprovePathEvent(ticketEventId, TicketApprovePathEventTypeEnum.Deleted, null, _originContext.Origin));
			else
				foreach (var x in approvePositionSnapshots)
					_eventBus.Trigger(new TicketApprovePathEvent(ticketEventId, TicketApprovePathEventTypeEnum.Deleted, null, _originContext.Origin)
									  {
										  OldPosition = x
									  });
			return Task.FromResult(true);
		}
	}
}
