/*
 * Narrows a database context to its notifications set, so code can query and add notifications
 * through this interface.
 */
using System.Data.Entity;
using Tallarel.Helpdesk.DomainModel.Notifications;

namespace Tallarel.Helpdesk.Notifications
{
    public interface INotificationContext
    {
        IDbSet<Notification> Notifications { get; set; }
    }
}
