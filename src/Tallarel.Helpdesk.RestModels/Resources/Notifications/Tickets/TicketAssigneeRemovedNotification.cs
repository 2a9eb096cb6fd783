/*
 * Payload for an assignee removal. It carries the optional previous assignee and origin user,
 * which may be null, plus the required ticket display id, subject and deleted flag. It is shared
 * by the root-admin, old-assignee and watcher values.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets {
    public class TicketAssigneeRemovedNotification : Notification
    {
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
