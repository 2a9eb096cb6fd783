/*
 * Creates watcher-added notifications only for TicketWatcherAdded events flagged as Explicitly,
 * then saves the unit of work. Events without the flag are ignored entirely, with no generation
 * and no save.
 */
using Tallarel.Helpdesk.GeneralNotifications.Watchers;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.GeneralNotifications;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.nVision.Web.Scheduler;

namespace Tallarel.Helpdesk.Handlers.GeneralNotifications.Watchers
{
    public class AddNotificationsAfterTicketWatcherAdded : IHandle<TicketWatcherAdded>
    {
        private readonly WatcherAddedNotificationsGenerator _generator;
        private readonly IUnitOfWork _unitOfWork;

        public AddNotificationsAfterTicketWatcherAdded(WatcherAddedNotificationsGenerator generator,
                                                       IUnitOfWork unitOfWork)
        {
            _generator = generator;
            _unitOfWork = unitOfWork;
        }

        public void Handle(TicketWatcherAdded domainEvent)
        {
            // Both generation and the save sit inside this check, so a non-explicit addition leads
            // to no SaveChanges call from this handler.
            if (domainEvent.Explicitly)
            {
                _generator.CreateNotifications(domainEvent);
                _unitOfWork.SaveChanges();
            }
        }
    }
}
