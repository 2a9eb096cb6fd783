/*
 * Turns each TicketAdded domain event into notifications by passing the whole event to
 * TicketCreatedNotificationsGenerator and then saving the unit of work. Every event of this type
 * is handled the same way, with no check on its origin or content.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.GeneralNotifications.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.GeneralNotifications.Tickets
{
    public class AddNotificationsAfterTicketAdded : IHandle<TicketAdded>
    {
        private readonly TicketCreatedNotificationsGenerator _generator;
        private readonly IUnitOfWork _unitOfWork;

        public AddNotificationsAfterTicketAdded(TicketCreatedNotificationsGenerator generator,
                                                IUnitOfWork unitOfWork)
        {
            _generator = generator;
            _unitOfWork = unitOfWork;
        }

        public void Handle(TicketAdded domainEvent)
        {
            // Generation runs first so the save below comes after it; if the generator throws,
            // SaveChanges is not reached.
            _generator.CreateNotifications(domainEvent);
            _unitOfWork.SaveChanges();
        }
    }
}
