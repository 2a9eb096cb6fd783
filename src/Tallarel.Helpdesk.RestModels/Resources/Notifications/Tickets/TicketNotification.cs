/*
 * Base class holding the ticket deleted flag, display id and subject. The category, priority and
 * subject change payloads extend it, and the approval discriminator values map to it directly.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets {
    public class TicketNotification : Notification {
        [Required]
        public bool TicketDeleted { get; set; }

        [Required]
        public int TicketDisplayId { get; set; }

        [Required]
        public string TicketSubject { get; set; }
    }
}
