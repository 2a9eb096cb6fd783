/*
 * Records that a watcher was removed from a ticket by handing the watcher and the WatcherRemoved
 * type to the watcher-actions base class. A public parameterless constructor also exists.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents.Base;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketWatcherRemovedEvent : ATicketWatcherActionsEvent
    {
        public TicketWatcherRemovedEvent()
        {
        }

        public TicketWatcherRemovedEvent(Origin origin, Ticket ticket, User watcher)
            : base(origin, ticket, TicketEventType.WatcherRemoved, watcher)
        {
        }
    }
}
