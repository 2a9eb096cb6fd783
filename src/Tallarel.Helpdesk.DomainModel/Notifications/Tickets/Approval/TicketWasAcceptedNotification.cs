/*
 * Informs a recipient that a ticket was accepted, at Information importance, with the ticket
 * details captured by the TicketNotification base.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets.Approval
{
    public class TicketWasAcceptedNotification : TicketNotification
    {
        public TicketWasAcceptedNotification(User recipient, Ticket ticket)
            : base(NotificationType.TicketWasAccepted, ImportanceType.Information, recipient, ticket)
        {
        }

        protected TicketWasAcceptedNotification()
        {
        }
    }
}
