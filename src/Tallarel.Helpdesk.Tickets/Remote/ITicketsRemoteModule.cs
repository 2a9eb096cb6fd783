/*
 * Declares six ticket notification calls, marked with the Remote and Contract attributes, each
 * returning void. They cover new comments, read notifications, ticket removal, watcher addition,
 * and approval decisions needed or taken. Arguments are ids, ticket subjects, display numbers,
 * notification id strings and an accepted flag.
 */
using Tallarel.Core.Communication.Remote;

namespace Tallarel.Helpdesk.Tickets.Remote
{
    [Remote]
    [Contract]
    public interface ITicketsRemoteModule
    {
        /// <summary>
        /// recipientId is required while requesterId is a nullable int.
        /// </summary>
        void NotifyNewTicketCommentNotificationAdded(int recipientId, int? requesterId, string ticketSubject, int ticketDisplayId, string ticketNotificationId);
        void NotificationRead(int recipientId,  string notificationId);
        void NotifyTicketRemoved(int ticketDisplayId);
        /// <summary>
        /// originUserId is a nullable int, unlike recipientId.
        /// </summary>
        void NotifyUserAddedAsWatcher(int recipientId, int? originUserId, string ticketSubject, int ticketDisplayId, string notificationId);
        void NotifyTicketNeedDecision(int recipientId, string ticketSubject, int ticketDisplayId, string notificationId);
        void NotifyTicketDecisionTaken(int recipientId, bool accepted, string ticketSubject, int ticketDisplayId, string notificationId);
    }
}
