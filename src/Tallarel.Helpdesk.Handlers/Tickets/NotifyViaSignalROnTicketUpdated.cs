/*
 * Turns a TicketUpdated domain event into real-time notifications, as one step in a handler
 * sequence. Handle loads the ticket events named in the domain event and sorts them by creation
 * date. It sends them as a full ticket-updated event, then an end-user event if any of them affect
 * the end user's last update date, then a general tickets-changed event. Assignee and requester
 * changes among them then produce user-relation events, one per affected user per change.
 */
using Tallarel.Core.Domain.ValueObject;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents;
using Tallarel.Helpdesk.SignalR.SignalREvents.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters;
using Tallarel.Helpdesk.Tickets.Ordering;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.Handlers.Sagas;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    public class NotifyViaSignalROnTicketUpdated : ISequenceElement<TicketUpdated>
    {
        private readonly ISignalRContext _signalRContext;
        private readonly ITicketEventRepository _ticketEventRepository;

        public NotifyViaSignalROnTicketUpdated(ISignalRContext signalRContext, ITicketEventRepository ticketEventRepository)
        {
            _signalRContext = signalRContext;
            _ticketEventRepository = ticketEventRepository;
        }

        public void Handle(TicketUpdated domainEvent)
        {
            // OrderBy is stable, so events with equal CreationDate keep the repository ordering
            // while clients still get a chronological list. ToArray lets the queries below reuse
            // the result without reading the repository again.
            var ticketEvents = _ticketEventRepository.Get(new IFilter<TicketEvent>[] { new IdFilter(domainEvent.EventIds) }, new TicketEventOrdering().AsOrder()).OrderBy(x => x.CreationDate).ToArray();
            // This filter is lazy over the array and is enumerated once, inside
            // NotifyTicketUserRelationUpdated.
            var affectsAssigneeOrRequester = ticketEvents.Where(t => t.Type == TicketEventType.AssigneeChanged || t.Type == TicketEventType.RequesterChanged);

            // Only events marked as affecting the end user's last update date go here. This array
            // feeds the endUserEvents parameter, while the unfiltered mapping is passed as
            // allEvents.
            var allEvents = ticketEvents.Where(t => t.AffectsLastUpdateDateForEndUser)
                .Select(MapTicketEvent)
                .ToArray();
            NotifyTicketUpdated(
                domainEvent.Id,
                domainEvent.Origin,
                ticketEvents.Select(MapTicketEvent).ToArray(),
                allEvents);
            NotifyTicketUserRelationUpdated(domainEvent.Origin, affectsAssigneeOrRequester);
        }

        /// <summary>
        /// Clients receive each event's id and type, not its contents.
        /// </summary>
        private TicketEventForSignalREvent MapTicketEvent(TicketEvent t) => new TicketEventForSignalREvent { Id = t.Id, Type = t.Type };

        private void NotifyTicketUpdated(
            Guid ticketId,
            OriginSnapshot origin,
            TicketEventForSignalREvent[] allEvents,
            TicketEventForSignalREvent[] endUserEvents)
        {
            // The full list is always sent with the flag cleared, even when it is empty. The
            // flagged end-user event is skipped when no event qualifies: three events of which
            // none affect the end-user date give one unflagged update plus the tickets-changed
            // event.
            _signalRContext.TrigerEvent(new TicketUpdatedEvent(origin, ticketId, allEvents, false));
            if (endUserEvents.Any())
            {
                _signalRContext.TrigerEvent(new TicketUpdatedEvent(origin, ticketId, endUserEvents, true));
            }
            _signalRContext.TrigerEvent(new TicketsUpdatedEvent(origin));
        }

        private void NotifyTicketUserRelationUpdated(
            OriginSnapshot origin,
            IEnumerable<TicketEvent> events)
        {
            foreach (var item in events)
            {
                // A fresh list is built for each ticket event, so each notification names exactly
                // the one event id that caused it.
                var userIdRelations = new List<int>();
                switch (item.Type)
                {
                    case TicketEventType.AssigneeChanged:
                        // The type check guards the cast, so an item whose Type is AssigneeChanged
                        // but whose class differs adds no users. Old and new assignee are each
                        // optional: assigning user 5 to an unassigned ticket notifies only 5, and
                        // moving it from 3 to 5 notifies 3 and 5.
                        if (item is TicketAssigneeChangedEvent assigneeChangedEvent)
                        {
                            if (assigneeChangedEvent.OldAssignee != null)
                            {
                                userIdRelations.Add(assigneeChangedEvent.OldAssignee.Id);
                            }

                            if (assigneeChangedEvent.NewAssignee != null)
                            {
                                userIdRelations.Add(assigneeChangedEvent.NewAssignee.Id);
                            }
                        }
                        break;

                    case TicketEventType.RequesterChanged:
                        // Changing the requester from user 4 to user 9 notifies 4 and 9, each with
                        // this event's id. A first requester with no old value notifies only the
                        // new one.
                        if (item is TicketRequesterChangedEvent requesterChangedEvent)
                        {
                            if (requesterChangedEvent.OldRequester != null)
                            {
                                userIdRelations.Add(requesterChangedEvent.OldRequester.Id);
                            }

                            userIdRelations.Add(requesterChangedEvent.NewRequester.Id);
                        }
                        break;

                    default:
                        break;
                }

                // No duplicates are removed here, unlike in the ticket-added handler, so an id
                // added twice produces two events.
                foreach (var userId in userIdRelations.ToList())
                {
                    var signalEvent =
                        new TicketUserRelationUpdatedEvent(origin, userId, new[] { item.Id });
                    _signalRContext.TrigerEvent(signalEvent);
                }
            }
        }
    }
}
