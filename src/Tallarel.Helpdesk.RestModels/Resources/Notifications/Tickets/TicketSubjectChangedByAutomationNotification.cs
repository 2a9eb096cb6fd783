/*
 * Adds the old and new subject, both required strings, to the ticket fields from
 * TicketNotification. It has no origin user.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets
{
    public class TicketSubjectChangedByAutomationNotification : TicketNotification
    {
        [Required]
        public string NewSubject { get; set; }

        [Required]
        public string OldSubject { get; set; }
    }
}
