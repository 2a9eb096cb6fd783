/*
 * Handles every TicketRequesterChanged event the same way: the event goes straight to its
 * notifications generator and the unit of work is saved afterwards, with no check on its origin.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.GeneralNotifications.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.GeneralNotifications.Tickets
{
    public class AddNotificationsAfterTicketRequesterChanged : IHandle<TicketRequesterChanged>
    {
        private readonly TicketRequesterChangedNotificationsGenerator _generator;
        private readonly IUnitOfWork _unitOfWork;

        public AddNotificationsAfterTicketRequesterChanged(TicketRequesterChangedNotificationsGenerator generator,
                                                           IUnitOfWork unitOfWork)
        {
            _generator = generator;
            _unitOfWork = unitOfWork;
        }

        public void Handle(TicketRequesterChanged domainEvent)
        {
            // The save follows generation, so it is not reached if the generator throws.
            _generator.CreateNotifications(domainEvent);
            _unitOfWork.SaveChanges();
        }
    }
}
