/*
 * Carries the same required old and new subject as the automation variant, plus an optional origin
 * user that may be null. The ticket fields come from TicketNotification.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets
{
    public class TicketSubjectChangedByUserNotification : TicketNotification
    {
        [Required]
        public string NewSubject { get; set; }

        [Required]
        public string OldSubject { get; set; }

        public HelpDesk.Domain.Model.Users.Rest.User OriginUser { get; set; }
    }
}
