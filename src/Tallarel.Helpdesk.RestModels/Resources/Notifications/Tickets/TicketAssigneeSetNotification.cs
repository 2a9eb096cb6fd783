/*
 * Payload for an assignee being set. It holds the optional new assignee and origin user, which may
 * be null, along with the required ticket display id, subject and deleted flag. It is shared by
 * the new-assignee and watcher values.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets {

    public class TicketAssigneeSetNotification : Notification
    {
        public HelpDesk.Domain.Model.Users.Rest.User NewAssignee { get; set; }

        public HelpDesk.Domain.Model.Users.Rest.User OriginUser { get; set; }

        [Required]
        public int TicketDisplayId { get; set; }

        [Required]
        public string TicketSubject { get; set; }

        [Required]
        public bool TicketDeleted { get; set; }
    }
}
