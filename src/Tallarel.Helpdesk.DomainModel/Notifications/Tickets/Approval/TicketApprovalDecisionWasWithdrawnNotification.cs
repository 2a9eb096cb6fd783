/*
 * Notifies a recipient at Information importance that an approval decision on a ticket was
 * withdrawn. The TicketNotification base copies the ticket data.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets.Approval
{
    public class TicketApprovalDecisionWasWithdrawnNotification : TicketNotification
    {
        public TicketApprovalDecisionWasWithdrawnNotification(User recipient, Ticket ticket)
            : base(NotificationType.TicketApprovalDecisionWasWithdrawn, ImportanceType.Information, recipient, ticket)
        {
        }

        protected TicketApprovalDecisionWasWithdrawnNotification()
        {
        }
    }
}
