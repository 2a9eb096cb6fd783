/*
 * Reacts to TicketAssigneeRemoved by passing the event unchanged to its notifications generator
 * and then saving the unit of work. Every event of this type takes the same path, with no check on
 * its origin.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.GeneralNotifications.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.GeneralNotifications.Tickets
{
    public class AddNotificationsAfterTicketAssigneeRemoved : IHandle<TicketAssigneeRemoved>
    {
        private readonly TicketAssigneeRemovedNotificationsGenerator _generator;
        private readonly IUnitOfWork _unitOfWork;

        public AddNotificationsAfterTicketAssigneeRemoved(TicketAssigneeRemovedNotificationsGenerator generator,
                                                          IUnitOfWork unitOfWork)
        {
            _generator = generator;
            _unitOfWork = unitOfWork;
        }

        public void Handle(TicketAssigneeRemoved domainEvent)
        {
            // SaveChanges runs only after generation returns, so an exception from the generator
            // skips this handler's save.
            _generator.CreateNotifications(domainEvent);
            _unitOfWork.SaveChanges();
        }
    }
}
