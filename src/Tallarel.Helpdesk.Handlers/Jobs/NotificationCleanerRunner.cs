/*
 * Lets the cron mechanism run notification cleanup: Execute simply forwards to
 * RemoveOldNotifications on the NotificationCleaner supplied at construction, with no state of its
 * own.
 */
using Tallarel.Helpdesk.Notifications;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Handlers.Jobs
{
    public class NotificationCleanerRunner : ICronExecutable
    {
        private readonly NotificationCleaner _notificationCleaner;

        public NotificationCleanerRunner(NotificationCleaner notificationCleaner)
        {
            _notificationCleaner = notificationCleaner;
        }

        public void Execute()
        {
            _notificationCleaner.RemoveOldNotifications();
        }
    }
}
