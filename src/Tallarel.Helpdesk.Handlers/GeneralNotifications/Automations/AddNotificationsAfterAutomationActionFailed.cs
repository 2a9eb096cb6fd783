/*
 * Handles AutomationActionFailed by passing the whole event to the matching notifications
 * generator and then calling SaveChanges on the unit of work. The handler itself does not inspect
 * the failure; the save runs only if CreateNotifications returns without throwing.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Automations.DomainEvents;
using Tallarel.Helpdesk.GeneralNotifications.Automations;

namespace Tallarel.Helpdesk.Handlers.GeneralNotifications.Automations
{
    public class AddNotificationsAfterAutomationActionFailed : IHandle<AutomationActionFailed>
    {
        private readonly AutomationActionFailedNotificationsGenerator _generator;
        private readonly IUnitOfWork _unitOfWork;

        public AddNotificationsAfterAutomationActionFailed(
            AutomationActionFailedNotificationsGenerator generator,
            IUnitOfWork unitOfWork)
        {
            _generator = generator;
            _unitOfWork = unitOfWork;
        }

        public void Handle(AutomationActionFailed domainEvent)
        {
            _generator.CreateNotifications(domainEvent);
            _unitOfWork.SaveChanges();
        }
    }
}
