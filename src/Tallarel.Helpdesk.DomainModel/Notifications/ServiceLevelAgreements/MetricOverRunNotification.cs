/*
 * Builds an attention-required service level agreement notification for an overrun metric. It
 * copies the ticket's display id, subject and deleted flag and the agreement name at creation
 * instead of holding the Ticket or Metric.
 */
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.ServiceLevelAgreements
{
    public class MetricOverRunNotification : Notification
    {
        public MetricOverRunNotification(Metric metric, Ticket ticket, User recipient)
            : base(NotificationSubjectType.ServiceLevelAgreement, NotificationType.MetricOverRun,
                ImportanceType.AttentionRequired, recipient)
        {
            ResolveType = metric.TimeResolveType;
            TicketDisplayId = ticket.DisplayId;
            TicketSubject = ticket.Subject;
            TicketDeleted = ticket.Deleted;
            // Reads the name through metric.ServiceLevelAgreement, so that reference must be
            // non-null. Among these properties only TicketDeleted has a public setter and can be
            // updated after creation.
            MetricName = metric.ServiceLevelAgreement.Name;
        }

        protected MetricOverRunNotification()
        {
        }

        public string MetricName { get; private set; }

        public TimeResolveType ResolveType { get; private set; }

        public bool TicketDeleted { get; set; }

        public int TicketDisplayId { get; private set; }

        public string TicketSubject { get; private set; }
    }
}
