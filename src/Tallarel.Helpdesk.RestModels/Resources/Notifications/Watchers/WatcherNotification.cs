/*
 * Shared by the watcher-added and watcher-removed values, so the class itself does not say which
 * of the two applies. The origin user is optional, while the ticket fields are required.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.Watchers {
    public class WatcherNotification : Notification
    {
        public HelpDesk.Domain.Model.Users.Rest.User OriginUser { get; set; }

        [Required]
        public int TicketDisplayId { get; set; }

        [Required]
        public string TicketSubject { get; set; }

        [Required]
        public bool TicketDeleted { get; set; }
    }
}
