/*
 * Maps a failed-automation-action notification to its REST resource and adds the name of the
 * automation whose run failed.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Automations
{
    using DomainModel.Notifications.Automations;

    public static class AutomationActionFailedNotificationPresenter
    {
        public static RestModels.Resources.Notifications.Automations.AutomationActionFailedNotification ToRest(this AutomationActionFailedNotification notification)
        {
            var result = notification.ToRest<AutomationActionFailedNotification, RestModels.Resources.Notifications.Automations.AutomationActionFailedNotification>();
            // The name is the automation's Subject, reached through the action run and then its
            // automation run, so every link in that chain must be non-null.
            result.AutomationName = notification.AutomationActionRun.AutomationRun.Automation.Subject;
            return result;
        }
    }
}
