/*
 * Pushes a SignalR notification about a new comment to the users tied to the ticket. If the ticket
 * exists, it collects the ids of the assignee and the requester, drops repeats, and triggers one
 * TicketCommendAddedEvent per user. Each event carries the origin of the domain event and the
 * comment id.
 */
using Tallarel.Helpdesk.Handlers.Sagas;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    public class NotifyViaSignalROnTicketCommentAdded : ISequenceElement<TicketCommentAdded>
    {
        private readonly ISignalRContext _signalRContext;
        private readonly ITicketRepository _ticketRepository;

        public NotifyViaSignalROnTicketCommentAdded(ISignalRContext signalRContext, ITicketRepository ticketRepository)
        {
            _signalRContext = signalRContext;
            _ticketRepository = ticketRepository;
        }

        public void Handle(TicketCommentAdded domainEvent)
        {
            // If the ticket is not found, no notification is sent and no error is raised.
            if (!_ticketRepository.TryGet(domainEvent.TicketId, out var ticket))
            {
                return;
            }

            NotifyTicketUserRelationUpdated(ticket, domainEvent.Origin, domainEvent.CommentId);
        }

        /// <summary>
        /// The last parameter receives the comment id from Handle.
        /// </summary>
        private void NotifyTicketUserRelationUpdated(Ticket ticket, OriginSnapshot origin, System.Guid ticketCommendAddedEventId)
        {
            var userIdToNotifyList = new List<int>();

            if (ticket.Assignee != null)
            {
                userIdToNotifyList.Add(ticket.Assignee.Id);
            }

            if (ticket.Requester != null)
            {
                userIdToNotifyList.Add(ticket.Requester.Id);
            }

            // Distinct keeps a user who is both assignee and requester from being notified twice.
            // For example, with assignee 7 and requester 7 the list is [7, 7], and one event is
            // sent. A ticket with neither assignee nor requester sends nothing.
            userIdToNotifyList.Distinct()
                              .ToList()
                              .ForEach(userId => { _signalRContext.TrigerEvent(new TicketCommendAddedEvent(origin, userId, new[] { ticketCommendAddedEventId })); });
        }
    }
}
