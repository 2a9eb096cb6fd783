using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using Tallarel.Helpdesk.DomainModel.Notifications.Tickets.Approval;
using Tallarel.Helpdesk.DomainModel.Notifications.Watchers;
using Tallarel.Helpdesk.Notifications.DomainEvents;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Notifications
{
    /// <summary>
    /// The notifications of the helpdesk context. Changes are written when the unit of work saves,
    /// with the events each addition or marking puts on the event bus.
    /// </summary>
    public class NotificationRepository : INotificationRepository
    {
        private readonly INotificationContext _notificationContext;
        private readonly IEventBus _eventBus;
        private readonly IOriginContext _originContext;

        public NotificationRepository(INotificationContext notificationContext, IEventBus eventBus, IOriginContext originContext)
        {
            _notificationContext = notificationContext;
            _eventBus = eventBus;
            _originContext = originContext;
        }

        public void Add(Notification notification)
        {
            _notificationContext.Notifications.Add(notification);
            // NotificationAdded is raised for every notification; the second event only for the
            // kinds mapped below.
            _eventBus.Trigger(new NotificationAdded(notification, _originContext.Origin));

            var ticketNotificationAdded = ToNVisionAgentNotification(notification);
            if (ticketNotificationAdded != null)
            {
                _eventBus.Trigger(ticketNotificationAdded);
            }
        }

        public IQueryable<Notification> GetAll()
        {
            return _notificationContext.Notifications;
        }

        public IQueryable<Notification> Get(IEnumerable<Expression<Func<Notification, bool>>> filters)
        {
            // Each filter narrows the previous query, so all of them must hold. No filters returns
            // every notification.
            return filters.Aggregate(GetAll(), (query, filter) => query.Where(filter));
        }

        /// <summary>
        /// The recipient's notifications, newest first.
        /// </summary>
        public IOrderedQueryable<Notification> GetUserNotifications(int userId, IEnumerable<IFilter<Notification>> filters = null)
        {
            var query = GetAll().Where(n => n.RecipientId == userId);
            // A null filter list leaves only the recipient condition.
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
            // ToList loads the unread notifications before any are changed. Each one raises its
            // own NotificationRead.
            foreach (var notification in GetUserUnreadNotifications(userId).ToList())
            {
                MarkAsRead(notification);
            }
        }

        public void MarkNotificationAsNotRead(int userId, Guid notificationId)
        {
            // The event is raised even when the notification was already unread.
            GetUserNotification(userId, notificationId).IsRead = false;
            _eventBus.Trigger(new NotificationNotRead(userId, notificationId, _originContext.Origin));
        }

        public void MarkNotificationAsRead(int userId, Guid notificationId)
        {
            // MarkAsRead raises NotificationRead even when the notification was already read.
            MarkAsRead(GetUserNotification(userId, notificationId));
        }

        /// <summary>
        /// Flags the notifications of every recipient about the ticket, so they show it as deleted.
        /// </summary>
        public void MarkTicketsInNotificationsAsDeleted(int ticketDisplayId)
        {
            // Only ones not yet flagged are loaded, so repeating the call changes nothing. No
            // event is raised.
            foreach (var notification in GetAll().OfType<TicketNotification>()
                         .Where(n => n.TicketDisplayId == ticketDisplayId && !n.TicketDeleted).ToList())
            {
                notification.TicketDeleted = true;
            }
        }

        public void UserTicketNotificationsMarkAsRead(int ticketDisplayId, int userId)
        {
            // Limited to this recipient's unread notifications of the ticket; each raises
            // NotificationRead.
            foreach (var notification in GetAll().OfType<TicketNotification>()
                         .Where(n => n.TicketDisplayId == ticketDisplayId && n.RecipientId == userId && !n.IsRead).ToList())
            {
                MarkAsRead(notification);
            }
        }

        private void MarkAsRead(Notification notification)
        {
            notification.IsRead = true;
            _eventBus.Trigger(new NotificationRead(notification.RecipientId, notification.Id, _originContext.Origin));
        }

        /// <summary>
        /// The event that tells nVision's agent of the four kinds of ticket notification it shows;
        /// null for every other notification.
        /// </summary>
        private static TicketNotificationAdded ToNVisionAgentNotification(Notification notification)
        {
            switch (notification)
            {
                case TicketCommentAddedNotification comment:
                    // A comment without an author passes a null author id.
                    return new TicketNotificationAdded(comment, comment.TicketDisplayId, comment.CommentAuthor?.Id)
                        { NotificationType = TicketNVisonAgentNotificationType.CommentAdded };
                case WatcherAddedNotification watcher:
                    // WatchedTicket is dereferenced without a null check, so it must be loaded.
                    return new TicketNotificationAdded(watcher, watcher.WatchedTicket.DisplayId, watcher.OriginUser?.Id)
                        { NotificationType = TicketNVisonAgentNotificationType.UserAddedAsWatcher };
                case TicketAwaitsYourApprovalNotification approval:
                    return new TicketNotificationAdded(approval, approval.TicketDisplayId, null)
                        { NotificationType = TicketNVisonAgentNotificationType.TicketNeedDecision };
                case TicketWasAcceptedNotification _:
                case TicketWasRejectedNotification _:
                    // Both decision kinds share one agent type. The cast throws if either is not a
                    // TicketNotification.
                    return new TicketNotificationAdded(notification, ((TicketNotification)notification).TicketDisplayId, null)
                        { NotificationType = TicketNVisonAgentNotificationType.TicketDecisionTaken };
                default:
                    return null;
            }
        }

        /// <summary>
        /// A notification of another recipient is not found, as a missing one is.
        /// </summary>
        private Notification GetUserNotification(int userId, Guid notificationId)
        {
            // Filtering on the recipient too means another user's notification throws NotFound.
            // SingleOrDefault throws if the id occurs twice.
            var notification = GetAll().SingleOrDefault(n => n.Id == notificationId && n.RecipientId == userId);
            if (notification == null)
            {
                throw new NotFoundException<Notification>(notificationId);
            }

            return notification;
        }
    }
}
