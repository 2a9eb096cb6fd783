/*
 * Serves ticket-comment notifications to the courier: one method lists a user's unread ones
 * grouped by ticket, another marks one read and saves. The listing lives in an extension on
 * ICourierContext that reads unread notifications without tracking, joins them to tickets by
 * display id, drops deleted tickets, materializes the rows and groups them in memory.
 */
using Tallarel.Core.Domain;
using Tallarel.Courier;
using Tallarel.Helpdesk.Chat;
using Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.CourierApi;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Tallarel.Helpdesk.CourierApi.Modules
{
    public class TicketModule : CourierModule, ITicketModule
    {
        public IEnumerable<UnreadTicketNotificationForUser> GetUnreadTicketCommentNotificationForUser(int recipientId)
        {
            using (var ctx = new CourierContext())
            {
                // The extension returns a built list, so the data is loaded before the using block
                // disposes the scope.
                return ctx.GetUnreadTicketCommentNotificationForUser(recipientId);
            }
        }

        public void MarkTicketCommentNotificationAsRead(int userId, string ticketNotificationId)
        {
            using (var ctx = new CourierContext())
            {
                var notificationRepository = ctx.Resolve<INotificationRepository>();
                var unitOfWork = ctx.Resolve<IUnitOfWork>();
                // Guid.Parse throws a FormatException on a malformed id, before anything is saved.
                notificationRepository.MarkNotificationAsRead(userId, Guid.Parse(ticketNotificationId));
                unitOfWork.SaveChanges();
            }
        }
    }

    public static class CourierContextExtensions
    {
        public static IEnumerable<UnreadTicketNotificationForUser> GetUnreadTicketCommentNotificationForUser(this ICourierContext ctx, int recipientId)
        {
            var notificationRepository = ctx.Resolve<INotificationRepository>();
            var ticketRepository = ctx.Resolve<ITicketRepository>();

            // AsNoTracking keeps the context from tracking these read-only rows.
            var userUnreadNotifications = notificationRepository.GetUserUnreadNotifications(recipientId).AsNoTracking();

            var ticketNotifications = userUnreadNotifications
                .OfType<TicketCommentAddedNotification>()
                .Where(n => !n.TicketDeleted);
            
            var tickets = ticketRepository.GetAll();

            // ToList runs the join and both deleted filters as one query, so the grouping below
            // runs in memory.
            var unreadNotifications = ticketNotifications
                .Join(tickets, n => n.TicketDisplayId, t => t.DisplayId, (n, t) => new
                {
                    NotificationId = n.Id,
                    Ticket = t,
                })
                .Where(t => !t.Ticket.Deleted)
                .ToList();

            // Example: three unread comments on ticket 42 and one on ticket 7 give two groups,
            // holding three and one notification ids.
            var unreadTickets = unreadNotifications
                .GroupBy(unread => new
                {
                    unread.Ticket.DisplayId,
                    RequesterId = unread.Ticket.Requester?.Id,
                    unread.Ticket.Subject
                });

            return unreadTickets.Select(t => new UnreadTicketNotificationForUser
            {
                RequesterId = t.Key.RequesterId,
                TicketDisplayId = t.Key.DisplayId,
                TicketSubject = PrivateMessageHelper.Truncate(t.Key.Subject, PrivateMessageHelper.DefaultTruncateLength),
                TicketNotificationIds = t.Select(s => s.NotificationId.ToString()).ToList()
            }).ToList();
        }
    }
}
