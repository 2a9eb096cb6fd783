/*
 * Handles TicketAssignementSuccessful by passing the whole event to
 * TicketAutoAssignedNotificationsGenerator and then calling SaveChanges on the unit of work. The
 * event type and the generator carry different names but are paired only here. The save runs only
 * if generation does not throw.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.GeneralNotifications.Tickets;
using Tallarel.Helpdesk.TicketAssignments.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.GeneralNotifications.Tickets
{
    public class AddNotificationsAfterTicketAssignmentSuccessful : IHandle<TicketAssignementSuccessful>
    {
        private readonly TicketAutoAssignedNotificationsGenerator _generator;
        private readonly IUnitOfWork _unitOfWork;

        public AddNotificationsAfterTicketAssignmentSuccessful(
            TicketAutoAssignedNotificationsGenerator generator,
            IUnitOfWork unitOfWork)
        {
            _generator = generator;
            _unitOfWork = unitOfWork;
        }

        public void Handle(TicketAssignementSuccessful domainEvent)
        {
            _generator.CreateNotifications(domainEvent);
            _unitOfWork.SaveChanges();
        }
    }
}
