/*
 * Declares storage for notifications keyed by Guid: adding them, reading them per user, and
 * changing their read state per user, per notification or per ticket.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.Notifications
{
    public interface INotificationRepository : IReadingAllRepository<Guid, Notification>,
                                               IFilteringRepository<Notification>
    {
        void Add(Notification notification);

        /// <summary>
        /// Filters default to null so callers may omit them, and the result comes back already
        /// ordered.
        /// </summary>
        IOrderedQueryable<Notification> GetUserNotifications(int userId, IEnumerable<IFilter<Notification>> filters = null);

        IQueryable<Notification> GetUserUnreadNotifications(int userId);

        void MarkAllNotificationsAsRead(int userId);

        void MarkNotificationAsNotRead(int userId, Guid notificationId);

        void MarkNotificationAsRead(int userId, Guid notificationId);

        void MarkTicketsInNotificationsAsDeleted(int ticketDisplayId);

        /// <summary>
        /// Needs both the ticket display id and the user id.
        /// </summary>
        void UserTicketNotificationsMarkAsRead(int ticketDisplayId, int userId);
    }
}
