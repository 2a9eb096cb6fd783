/*
 * Sends each TicketCategoryChanged event to one of two notification generators according to the
 * origin type of the change, user or automation, and saves the unit of work once afterwards.
 * Events from any other origin type are dropped without generating or saving anything.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.GeneralNotifications.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.GeneralNotifications.Tickets
{
    public class AddNotificationsAfterTicketCategoryChanged : IHandle<TicketCategoryChanged>
    {
        private readonly TicketCategoryChangedByUserNotificationsGenerator _byUserGenerator;
        private readonly TicketCategoryChangedByAutomationNotificationsGenerator _byAutomationGenerator;
        private readonly IUnitOfWork _unitOfWork;

        public AddNotificationsAfterTicketCategoryChanged(TicketCategoryChangedByUserNotificationsGenerator byUserGenerator,
                                                          TicketCategoryChangedByAutomationNotificationsGenerator byAutomationGenerator,
                                                          IUnitOfWork unitOfWork)
        {
            _byUserGenerator = byUserGenerator;
            _byAutomationGenerator = byAutomationGenerator;
            _unitOfWork = unitOfWork;
        }

        public void Handle(TicketCategoryChanged domainEvent)
        {
            // Each event goes to exactly one generator, never both.
            switch (domainEvent.Origin.Type)
            {
                case OriginType.User:
                    _byUserGenerator.CreateNotifications(domainEvent);
                    break;
                case OriginType.Automation:
                    _byAutomationGenerator.CreateNotifications(domainEvent);
                    break;
                // Returning here instead of breaking skips the SaveChanges below, so an
                // unrecognised origin commits nothing.
                default:
                    return;
            }

            // Shared by both branches: a user change and an automation change each end in exactly
            // one save, after their generator has finished.
            _unitOfWork.SaveChanges();
        }
    }
}
