/*
 * Payload for a new ticket, shared by the assignee, requester and watcher values. The creator and
 * requester are required, the assignee is optional and may be null, and the ticket display id,
 * subject and deleted flag are required.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets
{
    public class TicketCreatedNotification : Notification
    {
        public HelpDesk.Domain.Model.Users.Rest.User Assignee { get; set; }

        [Required]
        public HelpDesk.Domain.Model.Users.Rest.User Creator { get; set; }

        [Required]
        public HelpDesk.Domain.Model.Users.Rest.User Requester { get; set; }

        [Required]
        public int TicketDisplayId { get; set; }

        [Required]
        public string TicketSubject { get; set; }

        [Required]
        public bool TicketDeleted { get; set; }
    }
}
