/*
 * Domain event that copies the identifiers handlers need out of a notification that was added for
 * a ticket.
 */
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.Helpdesk.DomainModel.Notifications;

namespace Tallarel.Helpdesk.Notifications.DomainEvents
{
    using System;

    public class TicketNotificationAdded : IDomainEvent
    {
        /// <summary>
        /// Lets the event be created empty and filled through its setters.
        /// </summary>
        public TicketNotificationAdded()
        {
        }

        /// <summary>
        /// NotificationType is not set here, so it keeps the enum default, CommentAdded.
        /// </summary>
        public TicketNotificationAdded(Notification notification, int ticketDisplayId, int? originUserId)
        {
            TicketDisplayId = ticketDisplayId;
            NotificationId = notification.Id;
            // Reads Recipient, so a notification without a recipient throws here.
            UserId = notification.Recipient.Id;
            OriginUserId = originUserId;
        }

        public int TicketDisplayId { get; set; }

        public Guid NotificationId { get; set; }

        public int UserId { get; set; }

        public int? OriginUserId { get; set; }

        public TicketNVisonAgentNotificationType NotificationType { get; set; }
    }
}
