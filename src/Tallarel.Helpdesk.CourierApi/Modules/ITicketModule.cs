using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Notifications.Tickets;

namespace Tallarel.Helpdesk.CourierApi.Modules
{
    /// <summary>
    /// Ticket comment notifications that nVision shows to its users.
    /// </summary>
    public interface ITicketModule
    {
        IEnumerable<UnreadTicketNotificationForUser> GetUnreadTicketCommentNotificationForUser(int recipientId);

        void MarkTicketCommentNotificationAsRead(int userId, string ticketNotificationId);
    }
}
