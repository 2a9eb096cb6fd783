/*
 * Records that a watcher was added to a ticket by handing the watcher and the WatcherAdded type to
 * the watcher-actions base class. A public parameterless constructor also exists.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents.Base;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketWatcherAddedEvent : ATicketWatcherActionsEvent
    {
        public TicketWatcherAddedEvent()
        {
        }

        public TicketWatcherAddedEvent(Origin origin, Ticket ticket, User watcher)
            : base(origin, ticket, TicketEventType.WatcherAdded, watcher)
        {
        }
    }
}
