/*
 * Adds a user to a ticket's approval path as a new pending position. The base handler loads and
 * checks the ticket before the RunCommand here is called. This method rejects duplicate, deleted
 * or disabled users and appends the position at the end of the order. It then records the ticket
 * events through the base TicketUpdated and publishes an approval-path event that carries a
 * snapshot of the new position.
 */
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.Core.Domain.Tags;
using Tallarel.HelpDesk.App.Extensions.Tickets.Approval;
using Tallarel.HelpDesk.CQHandle.Command.Tickets.Approval.Base;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Command;
using Tallarel.HelpDesk.Domain.Command.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Interface.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Interface.Tickets.Threads;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.Helpdesk.DomainModel.Origins;
using Tallarel.Helpdesk.DomainModel.ServerActionModel;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.nVision.Web.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Tallarel.HelpDesk.CQHandle.Command.Tickets.Approval
{
    public class AddTicketApproverCommandHandler : TicketApprovalPathBaseCommandHandler<AddTicketApproverCommand>
    {
        public AddTicketApproverCommandHandler(IApprovalContext approvalContext, ITicketRepository ticketRepository, ILocalUserContext localUserContext, IEventBus eventBus, IOriginContext originContext)
            : base(approvalContext, ticketRepository, localUserContext, eventBus, originContext)
        {
        }

        protected override Guid TicketId(AddTicketApproverCommand cmd)
        {
            return cmd.TicketId;
        }
        protected override async Task<bool> RunCommand(AddTicketApproverCommand cmd, Ticket ticket)
        {
            // A user may hold only one position; positions without a user are ignored by this
            // check, and a null Approvers list passes it.
            if (ticket.Approvers?.Any(p => p.User != null && p.User.Id == cmd.UserId) == true)
                throw new MethodNotAllowedException("User is already present in approval path!");

            var user = await _localUserContext.GetUser(cmd.UserId);

            // A deleted user is reported as not found, while an existing but disabled user is
            // refused as not allowed.
            if (user.Deleted)
                throw new NotFoundException<Helpdesk.DomainModel.Users.User>();

            if (!user.Enabled)
                throw new MethodNotAllowedException("User is inactive");

            // The new position follows the highest existing order, not the count: orders 0, 1 and
            // 3 give 4, and an empty or null list gives 0.
            var order = ticket.Approvers?.Any() == true
                ? ticket.Approvers.Max(a => a.Order) + 1
                : 0;



            if (ticket.Approvers?.Count > TicketApprovalPathPosition.MAX_PATH_POSITION_COUNT)
                throw new ArgumentException<ApprovalTemplate>($"Max position count is {TicketApprovalPathPosition.MAX_PATH_POSITION_COUNT}");

            if (ticket.Approvers == null)
                ticket.Approvers = new List<TicketApprovalPathPosition>();

            // Each new position starts as pending, with no message sent yet.
            var newPosition = new TicketApprovalPathPosition()
            {
                MessageHasBeenSent = false,
                Result = ApprovalResultType.Pending,
                User = user,
                Order = order
            };

            ticket.Approvers.Add(newPosition);

            TicketEvent calcedEvent = null;

            //recalc ticket.ApprovalDecisionResult
            var @event = TicketUpdated(ticket,
                new TicketApproverAddedEvent(_originContext.Origin, ticket, user)
                
               ,calcedEvent = ticket.CalcFinalDecisionTicketEvent()
                );


            // The approval-path event links the added-approver event Id and, when one was
            // produced, the Id of the recalculated decision event.
            _eventBus.Trigger(new TicketApprovePathEvent(@event,
                    TicketApprovePathEventTypeEnum.TicketApproverAdded,
                    calcedEvent?.Id, _originContext.Origin)
            {
                NewPosition = new TicketApprovePathEventPositionSnapshot
                {
                    ApproverId = newPosition.User.Id,
                    MessageHasBeenSent = newPosition.MessageHasBeenSent,
                    Order = newPosition.Order,
                    Result = newPosition.Result,
                }
            });
            return true;
        }
    }

}
