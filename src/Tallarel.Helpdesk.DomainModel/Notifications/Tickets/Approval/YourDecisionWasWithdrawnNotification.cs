/*
 * Informs a recipient that their own decision on a ticket was withdrawn, at Information
 * importance, with the ticket data copied by the base.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets.Approval
{
    public class YourDecisionWasWithdrawnNotification : TicketNotification
    {
        public YourDecisionWasWithdrawnNotification(User recipient, Ticket ticket)
            : base(NotificationType.YourDecisionWasWithdrawn, ImportanceType.Information, recipient, ticket)
        {
        }

        protected YourDecisionWasWithdrawnNotification()
        {
        }
    }
}
