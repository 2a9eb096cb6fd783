/*
 * Handles TicketAssigneeSet by passing the whole event to the assignee-set notifications generator
 * and then calling SaveChanges on the unit of work. TicketAssigneeChanged is a separate event with
 * its own handler. The save runs only if generation does not throw.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.GeneralNotifications.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.GeneralNotifications.Tickets
{
    public class AddNotificationsAfterTicketAssigneeSet : IHandle<TicketAssigneeSet>
    {
        private readonly TicketAssigneeSetNotificationsGenerator _generator;
        private readonly IUnitOfWork _unitOfWork;

        public AddNotificationsAfterTicketAssigneeSet(
            TicketAssigneeSetNotificationsGenerator generator,
            IUnitOfWork unitOfWork)
        {
            _generator = generator;
            _unitOfWork = unitOfWork;
        }

        public void Handle(TicketAssigneeSet domainEvent)
        {
            _generator.CreateNotifications(domainEvent);
            _unitOfWork.SaveChanges();
        }
    }
}
