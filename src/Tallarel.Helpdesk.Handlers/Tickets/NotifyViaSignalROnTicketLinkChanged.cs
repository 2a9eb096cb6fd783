/*
 * Sends a ticket-updated notification for every stored link-change event that matches the changed
 * link. Handle loads the link and reads all TicketLinkChanged ticket events in repository order.
 * It keeps those for that link whose link type equals the domain event's. It then sends one update
 * with the flag cleared per match, addressed to the ticket that event belongs to.
 */
using Tallarel.Core.Domain.ValueObject;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents;
using Tallarel.Helpdesk.SignalR.SignalREvents.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters;
using Tallarel.Helpdesk.Tickets.Links;
using Tallarel.Helpdesk.Tickets.Ordering;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq;
using Tallarel.Core.Domain.Interface.EventBus;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    public class NotifyViaSignalROnTicketLinkChanged : IHandle<TicketLinkChanged>
    {
        private readonly ISignalRContext _signalRContext;
        private readonly ITicketEventRepository _ticketEventRepository;
        private readonly ITicketLinkWithDeletedRepository _ticketLinkRepository;

        public NotifyViaSignalROnTicketLinkChanged(ISignalRContext signalRContext, ITicketLinkWithDeletedRepository ticketLinkRepository, ITicketEventRepository ticketEventRepository)
        {
            _signalRContext = signalRContext;
            _ticketLinkRepository = ticketLinkRepository;
            _ticketEventRepository = ticketEventRepository;
        }

        public void Handle(TicketLinkChanged domainEvent)
        {
            var link = _ticketLinkRepository.Get(domainEvent.TicketLinkId);
            // The type filter returns link-change events of every ticket, and OfType drops any
            // entry that is not a TicketLinkChangedEvent. Narrowing to this one link happens in
            // memory on the next line.
            var ticketEvents = _ticketEventRepository.Get(new IFilter<TicketEvent>[] { new TicketEventTypeFilter(new[] { TicketEventType.TicketLinkChanged }, false) }, new TicketEventOrdering().AsOrder()).OfType<TicketLinkChangedEvent>();
            // Every past event for this link and type matches, not only the newest, so a link
            // changed twice with the same type yields two notifications. ToList fixes the set
            // before any event is sent.
            foreach (var ticketEvent in ticketEvents.Where(e => e.TicketLink.Id == link.Id && e.LinkType == domainEvent.LinkType).ToList())
            {
                _signalRContext.TrigerEvent(new TicketUpdatedEvent(domainEvent.Origin, ticketEvent.Ticket.Id, new[] { new TicketEventForSignalREvent { Id = ticketEvent.Id, Type = ticketEvent.Type } }, false));
            }
        }
    }
}
