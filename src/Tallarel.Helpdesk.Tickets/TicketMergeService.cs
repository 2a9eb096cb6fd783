/*
 * Merges one ticket into another by closing the first and recording a linked merge event on each.
 * Merge validates the pair, then closes the first ticket through the repository update. For each
 * ticket it appends a merge event, bumps the last-update date and publishes TicketUpdated on the
 * event bus, first ticket before second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Tickets;

public class TicketMergeService : ITicketMergeService {
    private readonly IEventBus _eventBus;
    private readonly IOriginContext _originContext;
    private readonly ITicketRepository _ticketRepository;

    public TicketMergeService(IEventBus eventBus, IOriginContext originContext, ITicketRepository ticketRepository) {
        _eventBus = eventBus;
        _originContext = originContext;
        _ticketRepository = ticketRepository;
    }

    public IEnumerable<TicketEvent> Merge(Ticket firstTicket, Ticket secondTicket, string mergeReasonDescription) {
        // Checks run in this order and each throws ArgumentException<Ticket>: same ticket, either
        // requester null, requesters differ, first ticket already closed.
        Require.IsFalse<ArgumentException<Ticket>>(firstTicket.Id == secondTicket.Id, () => new ArgumentException<Ticket>($"Cannot merge ticket with itself"));
        if (firstTicket.Requester == null || secondTicket.Requester == null) {
            throw new ArgumentException<Ticket>($"Cannot merge anonymous tickets");
        }
        Require.IsTrue<ArgumentException<Ticket>>(firstTicket.Requester.Id == secondTicket.Requester.Id, () => new ArgumentException<Ticket>($"Requester mismatch"));
        Require.IsFalse<ArgumentException<Ticket>>(firstTicket.Status == TicketStatus.Closed, () => new ArgumentException<Ticket>($"Cannot merge closed ticket"));
        
        var ticketUpdater = new TicketUpdater {
            Id = firstTicket.Id,
            Status = TicketStatus.Closed
        };
        
        var firstTicketUpdateTicketEvents = _ticketRepository.Update(ticketUpdater).ToList();
        
        // Single requires the update to yield exactly one status-change event; its Id links the
        // merge event to the closing, which is why the update runs first.
        var mergedWithAnotherEvent = new TicketMergedWithAnotherEvent(_originContext.Origin, firstTicket, secondTicket, firstTicketUpdateTicketEvents.OfType<TicketStatusChangedEvent>().Single().Id, mergeReasonDescription);
        firstTicket.Events.Add(mergedWithAnotherEvent);
        firstTicket.UpdateLastUpdateDate();
        _eventBus.Trigger(new DomainEvents.TicketUpdated(firstTicket, mergedWithAnotherEvent));
        
        var mergedWithThisEvent = new TicketMergedWithThisEvent(_originContext.Origin, secondTicket, firstTicket, mergeReasonDescription);
        secondTicket.Events.Add(mergedWithThisEvent);
        secondTicket.UpdateLastUpdateDate();
        _eventBus.Trigger(new DomainEvents.TicketUpdated(secondTicket, mergedWithThisEvent));
        
        // Only the first ticket's events are returned; the second ticket's merge event reaches
        // callers only through its Events collection and the bus. Union is evaluated lazily and
        // drops duplicates.
        return firstTicketUpdateTicketEvents.Union(new[] { mergedWithAnotherEvent });
    }
}
