/*
 * Base for watcher events that forwards the watcherAdded argument as the event type and records
 * the ticket, the acting user, the watcher and the origin type.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents.Base
{
    public abstract class ATicketWatcherActionsEvent : TicketEvent
    {
        protected ATicketWatcherActionsEvent(Origin origin, Ticket ticket, TicketEventType watcherAdded, User watcher) : base(origin, ticket, watcherAdded, false)
        {
            Ticket = ticket;
            // origin is dereferenced here, so it must not be null.
            User = origin.User;
            Watcher = watcher;
            _originType = origin.Type;
        }

        protected ATicketWatcherActionsEvent() { }
    }
}
