/*
 * Handles removals the same way the watcher-added handler treats additions. A TicketWatcherRemoved
 * event marked Explicitly is passed to the removal notifications generator and followed by a save,
 * and any other removal is skipped.
 */
using Tallarel.Helpdesk.GeneralNotifications.Watchers;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.GeneralNotifications;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.nVision.Web.Scheduler;

namespace Tallarel.Helpdesk.Handlers.GeneralNotifications.Watchers
{
    public class AddNotificationsAfterTicketWatcherRemoved : IHandle<TicketWatcherRemoved>
    {
        private readonly WatcherRemovedNotificationsGenerator _generator;
        private readonly IUnitOfWork _unitOfWork;

        public AddNotificationsAfterTicketWatcherRemoved(WatcherRemovedNotificationsGenerator generator,
                                                         IUnitOfWork unitOfWork)
        {
            _generator = generator;
            _unitOfWork = unitOfWork;
        }

        public void Handle(TicketWatcherRemoved domainEvent)
        {
            // When Explicitly is false, the handler returns without generating or calling
            // SaveChanges; a save only ever follows a generator call.
            if (domainEvent.Explicitly)
            {
                _generator.CreateNotifications(domainEvent);
                _unitOfWork.SaveChanges();
            }
        }
    }
}
