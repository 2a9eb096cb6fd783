/*
 * Tells a recipient, marked attention required, that they were taken off a ticket's approval list
 * and that their decision was withdrawn. Both facts share this one notification type.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets.Approval
{
    public class YouWereRemovedFromTheApprovalListAndYourDecisionWasWithdrawnNotification : TicketNotification
    {
        public YouWereRemovedFromTheApprovalListAndYourDecisionWasWithdrawnNotification(User recipient, Ticket ticket)
            : base(NotificationType.YouWereRemovedFromTheApprovalListAndYourDecisionWasWithdrawn,
                ImportanceType.AttentionRequired, recipient, ticket)
        {
        }

        protected YouWereRemovedFromTheApprovalListAndYourDecisionWasWithdrawnNotification()
        {
        }
    }
}
