/*
 * Notification filed under the Automations subject with a fixed type and AttentionRequired
 * importance. It points at the AutomationActionRun passed in by the caller.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Automations
{
    public class AutomationActionFailedNotification : Notification
    {
        public AutomationActionFailedNotification(User recipient, AutomationActionRun automationActionRun)
            : base(NotificationSubjectType.Automations, NotificationType.AutomationActionFailed_RootAdmin, ImportanceType.AttentionRequired, recipient)
        {
            AutomationActionRun = automationActionRun;
        }

        protected AutomationActionFailedNotification()
        {
        }

        #region Properties

        public virtual AutomationActionRun AutomationActionRun { get; private set; }

        #endregion Properties
    }
}
