/*
 * Carries the ids of unread notifications for one ticket together with its display id, its subject
 * and a nullable requester id.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public class UnreadTicketNotificationForUser
    {
        public int? RequesterId { get; set; }
        public int TicketDisplayId { get; set; }
        public List<string> TicketNotificationIds { get; set; }
        public string TicketSubject { get; set; }
    }
}
