/*
 * Abstract ticket notification that hands the origin user to the base constructor and also stores
 * it in its own OriginUser property, which only this class can set.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public abstract class TicketNotificationWithOriginUser : TicketNotification
    {
        protected TicketNotificationWithOriginUser(NotificationType type, ImportanceType importanceType, User recipient, Ticket ticket, User originUser)
            : base(type, importanceType, recipient, ticket, originUser: originUser)
        {
            OriginUser = originUser;
        }

        /// <summary>
        /// Leaves OriginUser null; only derived types can call this protected constructor.
        /// </summary>
        protected TicketNotificationWithOriginUser()
        {
        }

        public virtual User OriginUser { get; private set; }
    }
}
