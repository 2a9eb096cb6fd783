/*
 * Concrete notification type that adds no members of its own.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.Notifications
{
    public class SimpleNotification : Notification
    {
    }
}
