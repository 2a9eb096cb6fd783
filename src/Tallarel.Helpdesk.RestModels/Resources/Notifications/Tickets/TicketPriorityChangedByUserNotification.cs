/*
 * Carries the same required old and new Priority as the automation variant, plus an optional
 * origin user that may be null. The ticket fields are inherited from TicketNotification.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.RestModels.Resources.Priorities;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets
{
    public class TicketPriorityChangedByUserNotification : TicketNotification
    {
        [Required]
        public Priority NewPriority { get; set; }

        [Required]
        public Priority OldPriority { get; set; }

        public HelpDesk.Domain.Model.Users.Rest.User OriginUser { get; set; }
    }
}
