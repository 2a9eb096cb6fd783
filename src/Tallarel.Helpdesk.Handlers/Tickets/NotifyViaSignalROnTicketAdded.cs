/*
 * Pushes real-time notifications when a ticket is created, as one step in a sequence of handlers
 * for TicketAdded. Handle loads the ticket by id. It then raises one general tickets-changed
 * event. It also raises one user-relation event for each distinct user who is the ticket's
 * assignee or requester.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents;
using Tallarel.Helpdesk.SignalR.SignalREvents.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.Handlers.Sagas;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    public class NotifyViaSignalROnTicketAdded : ISequenceElement<TicketAdded>
    {
        private readonly ISignalRContext _signalRContext;
        private readonly ITicketRepository _ticketRepository;

        public NotifyViaSignalROnTicketAdded(ISignalRContext signalRContext, ITicketRepository ticketRepository)
        {
            _signalRContext = signalRContext;
            _ticketRepository = ticketRepository;
        }

        public void Handle(TicketAdded domainEvent)
        {
            // If the ticket cannot be found, the step ends silently: neither the list notification
            // nor any per-user notification is sent.
            if (!_ticketRepository.TryGet(domainEvent.TicketId, out var ticket))
            {
                return;
            }
            NotifyTicketsUpdated(domainEvent.Origin);
            NotifyTicketUserRelationUpdated(ticket, domainEvent.Origin, domainEvent.TicketCreatedEventId);
        }

        private void NotifyTicketsUpdated(OriginSnapshot origin)
        {
            _signalRContext.TrigerEvent(new TicketsUpdatedEvent(origin));
        }

        private void NotifyTicketUserRelationUpdated(Ticket ticket, OriginSnapshot origin, Guid ticketCreatedEventId)
        {
            // Either party may be null and is then skipped, so the list holds zero, one or two
            // user ids.
            var userIdRelations = new List<int>();
            if (ticket.Assignee != null)
            {
                userIdRelations.Add(ticket.Assignee.Id);
            }
            if (ticket.Requester != null)
            {
                userIdRelations.Add(ticket.Requester.Id);
            }
            // Distinct keeps one notification per user: assignee 7 and requester 7 give [7, 7] and
            // a single event for user 7, and a ticket with neither gives no event. Each event
            // carries only the creation event id.
            userIdRelations.Distinct().ToList().ForEach(userId =>
            {
                _signalRContext
                    .TrigerEvent(new TicketUserRelationUpdatedEvent(origin, userId, new[] { ticketCreatedEventId }));
            });
        }
    }
}
