/*
 * Payload for the auto-assigned discriminator values. Here the assignee is required, whereas the
 * other assignment payloads leave their user fields optional; the ticket fields are required too.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets
{
    public class TicketAssignmentSuccessfulNotification : Notification
    {
        [Required]
        public HelpDesk.Domain.Model.Users.Rest.User Assignee { get; set; }

        [Required]
        public int TicketDisplayId { get; set; }

        [Required]
        public string TicketSubject { get; set; }

        [Required]
        public bool TicketDeleted { get; set; }
    }
}
