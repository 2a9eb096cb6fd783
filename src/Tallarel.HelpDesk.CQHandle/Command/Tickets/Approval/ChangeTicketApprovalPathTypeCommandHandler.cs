/*
 * Switches a ticket's approval path type to the one in the command input. When the requested type
 * equals the current one, nothing changes and the task yields false. Otherwise the new type is
 * set, a ChangedApprovalTypeEvent that carries the old and new types is passed to TicketUpdated
 * with the recalculated final decision event, and a ChangedApprovalType notice is put on the event
 * bus. That notice carries the id that TicketUpdated returned and the id of the final decision
 * event, if there is one.
 */
using Tallarel.HelpDesk.App.Extensions.Tickets.Approval;
using Tallarel.HelpDesk.CQHandle.Command.Tickets.Approval.Base;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Command.Tickets;
using Tallarel.HelpDesk.Domain.Command.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Interface.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using System;
using System.Threading.Tasks;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel;

namespace Tallarel.HelpDesk.CQHandle.Command.Tickets.Approval
{
    public class ChangeTicketApprovalPathTypeCommandHandler : TicketApprovalPathBaseCommandHandler<BaseTicketCommand<ChangeTicketApprovalPathTypeCommandInput>>
	{
		public ChangeTicketApprovalPathTypeCommandHandler(IApprovalContext approvalContext, ITicketRepository ticketRepository, ILocalUserContext localUserContext, IEventBus eventBus, IOriginContext originContext)
			: base(approvalContext, ticketRepository, localUserContext, eventBus, originContext)
		{ }

		protected override Guid TicketId(BaseTicketCommand<ChangeTicketApprovalPathTypeCommandInput> cmd)
		{
			return cmd.TicketId;
		}

		protected override Task<bool> RunCommand(BaseTicketCommand<ChangeTicketApprovalPathTypeCommandInput> cmd, Tallarel.Helpdesk.DomainModel.Tickets.Ticket ticket)
		{
			// The old value is read before the assignment below, because the recorded event needs
			// both the previous type and the new one.
			var oldApprovalPathType = ticket.ApprovalPathType;
			// An unchanged type ends here with false, so neither a ticket event nor a bus event is
			// produced.
			if (ticket.ApprovalPathType == cmd.Input.ApprovalPathType)
				return Task.FromResult(false);
			ticket.ApprovalPathType = cmd.Input.ApprovalPathType;

			// This is assigned inside the TicketUpdated argument list so that the same event
			// object can be reused for the bus notice. It can be null, which is why its id is read
			// with ?. below.
			TicketEvent finalDecisionEvent = null;

			// The final decision event is worked out after the new type is set, since the type can
			// change the outcome; a ticket with no type yet is reported as coming from All.
			Guid ticketEventId = TicketUpdated(ticket, new ChangedApprovalTypeEvent(_originContext.Origin, ticket, cmd.Input.ApprovalPathType, oldApprovalPathType ?? ApprovalPathTypeEnum.All),
				finalDecisionEvent = ticket.CalcFinalDecisionTicketEvent());

			// The bus notice links back to the ticket event through ticketEventId; its final
			// decision id is null when CalcFinalDecisionTicketEvent returned no event.
			_eventBus.Trigger(new TicketApprovePathEvent(ticketEventId, TicketApprovePathEventTypeEnum.ChangedApprovalType, finalDecisionEvent?.Id, _originContext.Origin));

			return Task.FromResult(true);
		}
	}
}
