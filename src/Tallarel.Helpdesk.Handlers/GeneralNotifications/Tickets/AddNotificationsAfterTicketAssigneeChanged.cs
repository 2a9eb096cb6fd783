/*
 * Handles TicketAssigneeChanged by passing the whole event to the assignee-changed notifications
 * generator and then calling SaveChanges on the unit of work. TicketAssigneeSet is a separate
 * event with its own handler. The save runs only if generation does not throw.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.GeneralNotifications.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.GeneralNotifications.Tickets
{
    public class AddNotificationsAfterTicketAssigneeChanged : IHandle<TicketAssigneeChanged>
    {
        private readonly TicketAssigneeChangedNotificationsGenerator _generator;
        private readonly IUnitOfWork _unitOfWork;

        public AddNotificationsAfterTicketAssigneeChanged(
            TicketAssigneeChangedNotificationsGenerator generator,
            IUnitOfWork unitOfWork)
        {
            _generator = generator;
            _unitOfWork = unitOfWork;
        }

        public void Handle(TicketAssigneeChanged domainEvent)
        {
            _generator.CreateNotifications(domainEvent);
            _unitOfWork.SaveChanges();
        }
    }
}
