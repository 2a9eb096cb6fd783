/*
 * Supplies a single read-only integer setting for notification handling.
 */
namespace Tallarel.Helpdesk.Notifications
{
    public interface INotificationConfig
    {
        int OldNotificationDailyInterval { get; }
    }
}
