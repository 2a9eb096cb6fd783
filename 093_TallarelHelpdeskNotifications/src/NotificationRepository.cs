using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Notifications
{
    /// <summary>
    /// The notifications of the helpdesk context. Changes are written when the unit of work saves.
    /// </summary>
    public class NotificationRepository : INotificationRepository
    {
        private readonly INotificationContext _notificationContext;

        public NotificationRepository(INotificationContext notificationContext)
        {
            _notificationContext = notificationContext;
        }

        public void Add(Notification notification)
        {
            _notificationContext.Notifications.Add(notification);
        }

        public IQueryable<Notification> GetAll()
        {
            return _notificationContext.Notifications;
        }

        public IQueryable<Notification> Get(IEnumerable<Expression<Func<Notification, bool>>> filters)
        {
            return filters.Aggregate(GetAll(), (query, filter) => query.Where(filter));
        }

        /// <summary>
        /// The recipient's notifications, newest first.
        /// </summary>
        public IOrderedQueryable<Notification> GetUserNotifications(int userId, IEnumerable<IFilter<Notification>> filters = null)
        {
            var query = GetAll().Where(n => n.RecipientId == userId);
            foreach (var filter in filters ?? Enumerable.Empty<IFilter<Notification>>())
            {
                query = query.Where(filter.Filter);
            }

            return query.OrderByDescending(n => n.CreationDate);
        }

        public IQueryable<Notification> GetUserUnreadNotifications(int userId)
        {
            return GetAll().Where(n => n.RecipientId == userId && !n.IsRead);
        }

        public void MarkAllNotificationsAsRead(int userId)
        {
            foreach (var notification in GetUserUnreadNotifications(userId).ToList())
            {
                notification.IsRead = true;
            }
        }

        public void MarkNotificationAsNotRead(int userId, Guid notificationId)
        {
            GetUserNotification(userId, notificationId).IsRead = false;
        }

        public void MarkNotificationAsRead(int userId, Guid notificationId)
        {
            GetUserNotification(userId, notificationId).IsRead = true;
        }

        /// <summary>
        /// Flags the notifications of every recipient about the ticket, so they show it as deleted.
        /// </summary>
        public void MarkTicketsInNotificationsAsDeleted(int ticketDisplayId)
        {
            foreach (var notification in GetAll().OfType<TicketNotification>()
                         .Where(n => n.TicketDisplayId == ticketDisplayId && !n.TicketDeleted).ToList())
            {
                notification.TicketDeleted = true;
            }
        }

        public void UserTicketNotificationsMarkAsRead(int ticketDisplayId, int userId)
        {
            foreach (var notification in GetAll().OfType<TicketNotification>()
                         .Where(n => n.TicketDisplayId == ticketDisplayId && n.RecipientId == userId && !n.IsRead).ToList())
            {
                notification.IsRead = true;
            }
        }

        /// <summary>
        /// A notification of another recipient is not found, as a missing one is.
        /// </summary>
        private Notification GetUserNotification(int userId, Guid notificationId)
        {
            var notification = GetAll().SingleOrDefault(n => n.Id == notificationId && n.RecipientId == userId);
            if (notification == null)
            {
                throw new NotFoundException<Notification>(notificationId);
            }

            return notification;
        }
    }
}
