/*
 * Adds the old and new Priority, both required, to the ticket fields inherited from
 * TicketNotification. Unlike the by-user variant, it has no origin user.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.RestModels.Resources.Priorities;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets
{
    public class TicketPriorityChangedByAutomationNotification : TicketNotification
    {
        [Required]
        public Priority NewPriority { get; set; }

        [Required]
        public Priority OldPriority { get; set; }
    }
}
