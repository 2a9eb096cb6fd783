/*
 * Creates notifications when a ticket's status changes. The origin type selects the user-change or
 * automation-change generator. For those two origins, a new status of InApproval also calls the
 * approval generator's CreateFirstNotifications with the ticket's TicketId. Any other origin
 * returns immediately, so it gets neither status nor approval notifications. The unit of work is
 * saved once at the end.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.GeneralNotifications.Tickets;
using Tallarel.Helpdesk.GeneralNotifications.Tickets.Approval;
using Tallarel.Helpdesk.Tickets.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.GeneralNotifications.Tickets
{
    public class AddNotificationsAfterTicketStatusChanged : IHandle<TicketStatusChanged>
    {
        private readonly TicketStatusChangedByAutomationNotificationsGenerator _byAutomationGenerator;
        private readonly TicketAwaitsYourApprovalNotificationGenerator _ticketAwaitsYourApprovalNotificationGenerator;
        private readonly TicketStatusChangedByUserNotificationsGenerator _byUserGenerator;
        private readonly IUnitOfWork _unitOfWork;

        public AddNotificationsAfterTicketStatusChanged(TicketStatusChangedByUserNotificationsGenerator byUserGenerator,
                                                        TicketStatusChangedByAutomationNotificationsGenerator byAutomationGenerator,
                                                        TicketAwaitsYourApprovalNotificationGenerator ticketAwaitsYourApprovalNotificationGenerator,
                                                        IUnitOfWork unitOfWork)
        {
            _byUserGenerator = byUserGenerator;
            _byAutomationGenerator = byAutomationGenerator;
            _ticketAwaitsYourApprovalNotificationGenerator = ticketAwaitsYourApprovalNotificationGenerator;
            _unitOfWork = unitOfWork;
        }

        public void Handle(TicketStatusChanged domainEvent)
        {
            // Set to true alongside each generator call, so that SaveChanges runs only when a
            // generator has run.
            var wasTicketUpdated = false;

            switch (domainEvent.Origin.Type)
            {
                case OriginType.User:
                    _byUserGenerator.CreateNotifications(domainEvent);
                    wasTicketUpdated = true;
                    break;
                case OriginType.Automation:
                    _byAutomationGenerator.CreateNotifications(domainEvent);
                    wasTicketUpdated = true;
                    break;
                default:
                    // Returning here also skips the InApproval check below, so approval
                    // notifications are created only for a user or automation origin.
                    return;
            }

            // Runs after the status-change notifications rather than instead of them. For example,
            // a user moving a ticket into InApproval produces both kinds of notification before
            // the single save.
            if(domainEvent.NewStatus == TicketStatus.InApproval)
            {
                _ticketAwaitsYourApprovalNotificationGenerator.CreateFirstNotifications(domainEvent.TicketId);
                wasTicketUpdated = true;
            }


            if (wasTicketUpdated)
            {
                _unitOfWork.SaveChanges();
            }
        }
    }
}
