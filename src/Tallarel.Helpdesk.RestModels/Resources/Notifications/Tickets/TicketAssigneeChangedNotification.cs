/*
 * Payload for an assignee change. The new assignee, old assignee and origin user are all optional
 * and may be null, while the ticket display id, subject and deleted flag are required. It is
 * shared by the new-assignee, old-assignee and watcher discriminator values.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets {


    public class TicketAssigneeChangedNotification : Notification
    {
        public HelpDesk.Domain.Model.Users.Rest.User NewAssignee { get; set; }

        public HelpDesk.Domain.Model.Users.Rest.User OldAssignee { get; set; }

        public HelpDesk.Domain.Model.Users.Rest.User OriginUser { get; set; }

        [Required]
        public int TicketDisplayId { get; set; }

        [Required]
        public string TicketSubject { get; set; }

        [Required]
        public bool TicketDeleted { get; set; }
    }
}
