/*
 * Two status-change payloads with the same required old and new TicketStatus and the same required
 * ticket fields; only the by-user one adds an optional origin user. Each is registered six times,
 * once per status named in the discriminator value (open, in approval, waiting for response,
 * suspended, solved, closed), always with the _Watcher suffix. Neither class extends
 * TicketNotification, so each declares the ticket fields itself.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets {
    public class TicketStatusChangedByAutomationNotification : Notification
    {
        [Required]
        public TicketStatus NewStatus { get; set; }

        [Required]
        public TicketStatus OldStatus { get; set; }

        [Required]
        public int TicketDisplayId { get; set; }

        [Required]
        public string TicketSubject { get; set; }

        [Required]
        public bool TicketDeleted { get; set; }
    }

    public class TicketStatusChangedByUserNotification : Notification
    {
        [Required]
        public TicketStatus NewStatus { get; set; }

        [Required]
        public TicketStatus OldStatus { get; set; }

        public HelpDesk.Domain.Model.Users.Rest.User OriginUser { get; set; }

        [Required]
        public int TicketDisplayId { get; set; }

        [Required]
        public string TicketSubject { get; set; }

        [Required]
        public bool TicketDeleted { get; set; }
    }
}
