/*
 * Reads room events by key, with filters and ordering, or all at once. It also looks up a ticket's
 * issue events: the latest create-or-reopen, the last resolve, and the created and closed events.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.Chat.Rooms
{
    public interface IRoomEventRepository :
         IReadingRepository<Guid, RoomEvent>,
        IReadingWithFiltersAndOrderingRepository<Guid, RoomEvent>,
         IReadingAllRepository<Guid, RoomEvent>
    {
        /// <summary>
        /// Returns the base class, so either a creation event or a reopen event can come back.
        /// </summary>
        BaseCreateIssueEvent GetLastCreatedOrReopenEvent(Ticket ticket);

        IssueResolvedEvent GetLastResolveEvent(Ticket ticket);

        IssueCreatedEvent GetIssueCreatedEvent(Ticket ticket);

        IssueClosedEvent GetIssueClosedEvent(Ticket ticket);
    }
}
