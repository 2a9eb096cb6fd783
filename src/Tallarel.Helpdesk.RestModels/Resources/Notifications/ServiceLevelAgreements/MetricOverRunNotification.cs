/*
 * Payload for a metric overrun. It names the metric, gives its resolve type from the domain
 * calendar model, and identifies the ticket by display id, subject and deleted flag. It is
 * registered under the single value "MetricOverRun", which has no suffix.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.ServiceLevelAgreements {
    public class MetricOverRunNotification : Notification
    {
        [Required]
        public string MetricName { get; set; }

        [Required]
        public DomainModel.ServiceAgreementCalendar.TimeResolveType ResolveType { get; set; }

        [Required]
        public int TicketDisplayId { get; set; }

        [Required]
        public string TicketSubject { get; set; }

        [Required]
        public bool TicketDeleted { get; set; }
    }
}
