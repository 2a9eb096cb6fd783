/*
 * Exposes the TicketCommentAddedEvent entries of the ticket context's TicketEvents set as
 * queryables, narrowing the set with OfType in every method. The filtered-and-ordered read goes
 * through the expression-filter Get. Several reads are explicit interface implementations,
 * reachable only through those interfaces. The single-key read throws NotFoundException instead of
 * returning null.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Tickets;

public class TicketCommentAddedEventRepository : ITicketCommentAddedEventRepository,
    IReadingRepository<Guid, TicketCommentAddedEvent>,
    IReadingAllRepository<Guid, TicketCommentAddedEvent>,
    IReadingWithFiltersAndOrderingRepository<Guid, TicketCommentAddedEvent>,
    IFilteringRepository<TicketCommentAddedEvent> {

    private readonly ITicketContext _ticketContext;

    public TicketCommentAddedEventRepository(ITicketContext ctx) {
        _ticketContext = ctx;
    }

    /// <summary>
    /// Filters are combined as AND by chaining Where in sequence; null or empty filters return the
    /// whole set.
    /// </summary>
    public IQueryable<TicketCommentAddedEvent> Get(IEnumerable<System.Linq.Expressions.Expression<Func<TicketCommentAddedEvent, bool>>>? filters) {
        var current = _ticketContext.TicketEvents.OfType<TicketCommentAddedEvent>();
        return (filters ?? Enumerable.Empty<System.Linq.Expressions.Expression<Func<TicketCommentAddedEvent, bool>>>())
            .Aggregate(current.AsQueryable(), (current, filter) => current.Where(filter));
    }

    TicketCommentAddedEvent IReadingRepository<Guid, TicketCommentAddedEvent>.Get(Guid pkey) {
        // SingleOrDefault also throws if more than one event shares the key.
        var result = _ticketContext.TicketEvents.OfType<TicketCommentAddedEvent>().SingleOrDefault(tca => tca.Id == pkey);
        if (result == null) {
            throw new NotFoundException<TicketCommentAddedEvent>(pkey);
        }
        return result;
    }

    public IOrderedQueryable<TicketCommentAddedEvent> Get(IEnumerable<IFilter<TicketCommentAddedEvent>>? filters, IOrder<TicketCommentAddedEvent> ordering) {
        // Unwraps each IFilter to its expression; a null filter list stays null and means no
        // filtering.
        var result = Get(filters?.Select(f => f.Filter));
        return ordering.Order(result);
    }

    IQueryable<TicketCommentAddedEvent> IReadingAllRepository<Guid, TicketCommentAddedEvent>.GetAll() {
        return _ticketContext.TicketEvents.OfType<TicketCommentAddedEvent>();
    }

    IQueryable<TicketCommentAddedEvent> ITicketCommentAddedEventRepository.GetAsNoTracking() {
        // Entity Framework does not track the returned events, so changes made to them are not
        // saved through the context.
        return _ticketContext.TicketEvents.OfType<TicketCommentAddedEvent>().AsNoTracking();
    }
}
