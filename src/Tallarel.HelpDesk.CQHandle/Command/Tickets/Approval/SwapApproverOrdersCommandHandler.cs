/*
 * Moves one approver position to a new order on a ticket's approval path and shifts the positions
 * between the old and new order by one to make room. The shifted positions are first saved with
 * negated orders through the unit of work, then given their final orders together with the moved
 * position. The order-change event and the final-decision event go to TicketUpdated, and the
 * returned id is published on the bus with a snapshot of the moved position's new state.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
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

namespace Tallarel.HelpDesk.CQHandle.Command.Tickets.Approval
{
    public class SwapApproverOrdersCommandHandler
        : TicketApprovalPathBaseCommandHandler<SwapApproverOrdersCommand>
    {
        /// <summary>
        /// Used only for the intermediate save of negated orders.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public SwapApproverOrdersCommandHandler(
            IApprovalContext approvalContext,
            ITicketRepository ticketRepository,
            ILocalUserContext localUserContext,
            IEventBus eventBus,
            IOriginContext originContext,
            IUnitOfWork unitOfWork) : base(
            approvalContext,
            ticketRepository,
            localUserContext,
            eventBus,
            originContext)
        {
            _unitOfWork = unitOfWork;
        }

        protected override Guid TicketId(SwapApproverOrdersCommand cmd) => cmd.TicketId;

        protected override async Task<bool> RunCommand(SwapApproverOrdersCommand cmd, Ticket ticket)
        {
            var position = ticket.Approvers.SingleOrDefault(p => p.Order == cmd.PositionOrder);
            if (position == null)
                throw new NotFoundException<TicketApprovalPathPosition>();

            // The existence check runs first, so an unknown order gives NotFound even when both
            // orders are equal. Equal orders otherwise return false with no change.
            if (cmd.PositionOrder == cmd.NewPositionOrder)
                return false;

            // At most one of these lists is non-empty. Moving order 4 to 2 picks orders 2 and 3 to
            // move up, and moving 2 to 4 picks orders 3 and 4 to move down.
            var positionsToMoveUp = ticket.Approvers.Where(a => a.Order >= cmd.NewPositionOrder && a.Order < cmd.PositionOrder).ToList();
            var positionsToMoveDown = ticket.Approvers.Where(a => a.Order <= cmd.NewPositionOrder && a.Order > cmd.PositionOrder).ToList();

            // Both lists are empty when nothing lies between the two orders in the requested
            // direction, e.g. moving the last of four positions to order 5.
            if (!positionsToMoveDown.Any() && !positionsToMoveUp.Any())
                throw new ArgumentException<SwapApproverOrdersCommand>("Wrong NewPositionOrder!");

            // Negating and saving parks the shifted positions on orders no other position holds.
            // When the final orders are saved, none collides with a value still stored, e.g. the
            // moved position takes order 2 while the shifted one still sits at -2.
            positionsToMoveUp.ForEach(a => a.Order *= -1);
            positionsToMoveDown.ForEach(a => a.Order *= -1);

            await _unitOfWork.SaveChangesAsync();

            // Signs are restored in memory before the shift, so 2 and 3 become 3 and 4 when moving
            // 4 to 2, and 3 and 4 become 2 and 3 when moving 2 to 4.
            positionsToMoveUp.ForEach(a => a.Order *= -1);
            positionsToMoveDown.ForEach(a => a.Order *= -1);

            positionsToMoveUp.ForEach(a => a.Order += 1);
            positionsToMoveDown.ForEach(a => a.Order -= 1);

            // The moved position takes the order freed by the shift last, after the others have
            // left it.
            position.Order = cmd.NewPositionOrder;

            TicketEvent finalDecisionEvent = null;
            var ticketId = TicketUpdated(ticket, new[] { new TicketApproverOrderChangedEvent(_originContext.Origin, ticket), finalDecisionEvent = ticket.CalcFinalDecisionTicketEvent()});

            // Only NewPosition is filled, so the bus event does not carry the position's old
            // order.
            _eventBus.Trigger(new TicketApprovePathEvent(ticketId, TicketApprovePathEventTypeEnum.TicketApproverOrderChanged, finalDecisionEvent?.Id, _originContext.Origin) { NewPosition = new TicketApprovePathEventPositionSnapshot { ApproverId = position.User.Id, MessageHasBeenSent = position.MessageHasBeenSent, Order = position.Order, Result = position.Result } });

            return true;
        }
    }
}
