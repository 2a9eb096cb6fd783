/*
 * Reads chat room events from the chat context, either one by key, as a filtered and ordered
 * query, or as the first or latest event of a given kind for a ticket. The lookups for created,
 * closed and resolved events remember their result per ticket in a dictionary for as long as this
 * instance lives, so repeated calls skip the query.
 */
namespace Tallarel.Helpdesk.Chat.Rooms;

using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using nVision.Web.DomainCore;
using DomainModel.Chat;
using DomainModel.Chat.RoomEvents;
using DomainModel.Tickets;
using Exceptions = nVision.Web.Exceptions;

public class RoomEventRepository : IRoomEventRepository
{
  private readonly IChatContext _context;
  /// <summary>
  /// Keyed by event kind plus ticket DisplayId, e.g. "ClosedEvent_42", so each key only ever holds
  /// events of one type and the casts on a hit match what was stored.
  /// </summary>
  private readonly Dictionary<string, RoomEvent> _cache = new Dictionary<string, RoomEvent>();

  public RoomEventRepository(IChatContext chatContext)
  {
    this._context = chatContext;
  }

  public RoomEvent Get(Guid pkey)
  {
    var roomEvent = _context.RoomEvents.Find(pkey);
    // Find returns null for an unknown key, which becomes a NotFoundException here instead of a
    // null result.
    Require.NotEmpty(roomEvent, () => new Exceptions::NotFoundException<RoomEvent>());
    return roomEvent;
  }

  public IOrderedQueryable<RoomEvent> Get(IEnumerable<IFilter<RoomEvent>> filters, IOrder<RoomEvent> ordering)
  {
    IQueryable<RoomEvent> roomEvents = _context.RoomEvents.AsQueryable();

    if (filters != null)
    {
      // Each filter adds another Where, so all filters must match; an empty sequence leaves the
      // query unchanged.
      roomEvents = filters.Aggregate(roomEvents, (current, filter) => current.Where(filter.Filter));
    }

    if (ordering != null)
    {
      return ordering.Order(roomEvents);
    }
    // Without an explicit ordering, events come oldest first.
    return roomEvents.OrderBy(e => e.CreationDate);
  }

  public IssueCreatedEvent GetIssueCreatedEvent(Ticket ticket)
  {
    var id = $"CreatedEvent_{ticket.DisplayId}";
    if (_cache.TryGetValue(id, out var roomEvent))
    {
      return (IssueCreatedEvent)roomEvent;
    }
    var result = _context.RoomEvents
      .OfType<IssueCreatedEvent>()
      .FirstOrDefault(x => x.Ticket.Id == ticket.Id);
    // The result is stored even when it is null, so a ticket with no created event is not queried
    // again on the same instance.
    _cache[id] = result;

    return result;
  }

  public IssueClosedEvent GetIssueClosedEvent(Ticket ticket)
  {
    var id = $"ClosedEvent_{ticket.DisplayId}";
    if (_cache.TryGetValue(id, out var roomEvent))
    {
      return (IssueClosedEvent)roomEvent;
    }
    var result = _context.RoomEvents
      .OfType<IssueClosedEvent>()
      .FirstOrDefault(x => x.Ticket.Id == ticket.Id);
    _cache[id] = result;
    return result;
  }

  public BaseCreateIssueEvent GetLastCreatedOrReopenEvent(Ticket ticket)
  {
    // Not cached, so it always reflects the latest created or reopened event in the context.
    return _context.RoomEvents
      .OfType<BaseCreateIssueEvent>()
      .OrderByDescending(x => x.CreationDate)
      .FirstOrDefault(x => x.Ticket.Id == ticket.Id);
  }

  public IssueResolvedEvent GetLastResolveEvent(Ticket ticket)
  {
    var id = $"ResolveEvent_{ticket.DisplayId}";
    if (_cache.TryGetValue(id, out var roomEvent))
    {
      return (IssueResolvedEvent)roomEvent;
    }
    var result = _context.RoomEvents
      .OfType<IssueResolvedEvent>()
      .OrderByDescending(x => x.CreationDate)
      .FirstOrDefault(x => x.Ticket.Id == ticket.Id);
    _cache[id] = result;
    return result;
  }

  public IQueryable<RoomEvent> GetAll()
  {
    return _context.RoomEvents;
  }
}
