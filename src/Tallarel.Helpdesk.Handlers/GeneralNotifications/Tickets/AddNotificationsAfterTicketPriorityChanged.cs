/*
 * Sends each TicketPriorityChanged event to the user-change or automation-change notifications
 * generator according to its origin type, then saves the unit of work once. Other origin types
 * return early, so they produce neither notifications nor a save.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.GeneralNotifications.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.GeneralNotifications.Tickets
{
    public class AddNotificationsAfterTicketPriorityChanged : IHandle<TicketPriorityChanged>
    {
        private readonly TicketPriorityChangedByUserNotificationsGenerator _byUserGenerator;
        private readonly TicketPriorityChangedByAutomationNotificationsGenerator _byAutomationGenerator;
        private readonly IUnitOfWork _unitOfWork;

        public AddNotificationsAfterTicketPriorityChanged(TicketPriorityChangedByUserNotificationsGenerator byUserGenerator,
                                                          TicketPriorityChangedByAutomationNotificationsGenerator byAutomationGenerator,
                                                          IUnitOfWork unitOfWork)
        {
            _byUserGenerator = byUserGenerator;
            _byAutomationGenerator = byAutomationGenerator;
            _unitOfWork = unitOfWork;
        }

        public void Handle(TicketPriorityChanged domainEvent)
        {
            // Each event reaches at most one generator; user and automation are the only origins
            // that lead to generation.
            switch (domainEvent.Origin.Type)
            {
                case OriginType.User:
                    _byUserGenerator.CreateNotifications(domainEvent);
                    break;
                case OriginType.Automation:
                    _byAutomationGenerator.CreateNotifications(domainEvent);
                    break;
                default:
                    // Returning rather than breaking skips the save below when nothing was
                    // generated.
                    return;
            }

            // Reached only from the user or automation branch.
            _unitOfWork.SaveChanges();
        }
    }
}
