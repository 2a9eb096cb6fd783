/*
 * Deletes one approver position from a ticket's approval path by its order and closes the gap this
 * leaves in the numbering. The position is unlinked from the ticket and removed from the approval
 * context, then the remaining orders shift down. A removal event plus the recalculated
 * final-decision event go to TicketUpdated. The bus event carries a snapshot of the removed
 * position only.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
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
using Tallarel.HelpDesk.App.Extensions.Tickets;
using Tallarel.HelpDesk.App.Extensions.Tickets.Approval;

namespace Tallarel.HelpDesk.CQHandle.Command.Tickets.Approval
{
    public class RemoveTicketApproverCommandHandler
        : TicketApprovalPathBaseCommandHandler<RemoveTicketApproverCommand>
    {
        public RemoveTicketApproverCommandHandler(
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

        protected override Guid TicketId(RemoveTicketApproverCommand cmd) => cmd.TicketId;

        protected override Task<bool> RunCommand(RemoveTicketApproverCommand cmd, Ticket ticket)
        {
            // An order that matches no position gives NotFound before anything is changed.
            var position = ticket.Approvers.SingleOrDefault(p => p.Order == cmd.PositionOrder);
            if (position == null)
                throw new NotFoundException<TicketApprovalPathPosition>();

            // Its user is read before the position is deleted: a deleted position loads no user.
            var user = position.User;
            // The position is cut from the ticket, from its Approvers collection and from the
            // approval context's set, in that order.
            position.Ticket = null;
            ticket.Approvers.Remove(position);
            _approvalContext.TicketApprovalPathPositions.Remove(position);

            // Every position after the removed one moves up by one place, e.g. orders 1,2,3,4 with
            // 2 removed become 1,2,3. The removed position is already out of Approvers, so it
            // keeps its old order.
            foreach (var approver in ticket.Approvers.OrderBy(p => p.Order))
                if (approver.Order >= cmd.PositionOrder)
                    approver.Order--;

            TicketEvent finalDecisionEvent = null;
            var ticketId = TicketUpdated(ticket, new[] {new TicketApproverRemovedEvent(_originContext.Origin, ticket, user), finalDecisionEvent = ticket.CalcFinalDecisionTicketEvent()});

            // The snapshot holds the removed position's original order and result, and user?.Id
            // allows a position that never had a user.
            _eventBus.Trigger(new TicketApprovePathEvent(ticketId, TicketApprovePathEventTypeEnum.TicketApproverRemoved, finalDecisionEvent?.Id, _originContext.Origin) { OldPosition = new TicketApprovePathEventPositionSnapshot { ApproverId = user?.Id, MessageHasBeenSent = position.MessageHasBeenSent, Order = position.Order, Result = position.Result } });

            return Task.FromResult(true);
        }
    }
}
