/*
 * Shared pipeline for commands that change a ticket's approval path. RunCommand(cmd) loads the
 * ticket by the Id that the derived class extracts from the command. It checks that the ticket is
 * not closed and already has an approval decision result, then hands the ticket to the derived
 * RunCommand(cmd, ticket). Derived handlers call TicketUpdated to attach their ticket events and
 * publish one TicketUpdated bus event.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Tags;
using Tallarel.HelpDesk.CQHandle.Extension.Extensions;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Interface.Tickets.Threads;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.nVision.Web.Exceptions;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Tallarel.HelpDesk.CQHandle.Command.Tickets.Approval.Base
{
    public abstract class TicketApprovalPathBaseCommandHandler<TCommand> : BaseHandler<TCommand> where TCommand : ICommand
    {
        protected readonly IApprovalContext _approvalContext;
        protected readonly ITicketRepository _ticketRepository;
        protected readonly ILocalUserContext _localUserContext;
        protected readonly IEventBus _eventBus;
        protected readonly IOriginContext _originContext;

        protected abstract Guid TicketId(TCommand cmd);
        protected abstract Task<bool> RunCommand(TCommand cmd, Ticket ticket);

        protected TicketApprovalPathBaseCommandHandler(
          IApprovalContext approvalContext,
          ITicketRepository ticketRepository,
          ILocalUserContext localUserContext,
          IEventBus eventBus, IOriginContext originContext)
        {
            _approvalContext = approvalContext;
            _ticketRepository = ticketRepository;
            _localUserContext = localUserContext;
            _eventBus = eventBus;
            _originContext = originContext;
        }

        protected override async Task<bool> RunCommand(TCommand cmd)
        {
            var ticket = _ticketRepository.Get(TicketId(cmd));

            // Status is checked before the approval path; both checks are virtual, so derived
            // handlers may relax or extend them.
            ValidateTicketStatus(ticket);
            ValidateApprovalPath(ticket, cmd);

            return await RunCommand(cmd, ticket);
        }

        protected virtual void ValidateTicketStatus(Ticket ticket)
        {
            if (ticket.Status == TicketStatus.Closed)
                throw new TicketClosedException("Cannot update closed ticket");
        }

        protected virtual void ValidateApprovalPath(Ticket ticket, TCommand cmd)
        {
            // A ticket whose ApprovalDecisionResult has no value is treated as having no approval
            // path and is reported as a missing path position.
            if (!ticket.ApprovalDecisionResult.HasValue)
                throw new NotFoundException<Helpdesk.DomainModel.Approvals.TicketApprovalPathPosition>();
        }

        protected Guid TicketUpdated(Helpdesk.DomainModel.Tickets.Ticket ticket, params TicketEvent[] events)
        {
            // The first argument is read before nulls are filtered out, so the returned Id always
            // belongs to it, while null events later in the list are skipped.
            var firstEvent = events[0];
            events = events.Where(e => e != null).ToArray();

            foreach (var ticketEvent in events)
                ticket.Events.Add(ticketEvent);

            // The last-update date is refreshed, and then all kept events go out together in a
            // single bus event after being added to the ticket.
            ticket.UpdateLastUpdateDate();
            _eventBus.Trigger(
                new TicketUpdated(ticket, events)
            );

            return firstEvent.Id;
        }

    }
}
