/*
 * Payload for a requester change. The new requester, old requester and origin user are all
 * optional and may be null, while the ticket display id, subject and deleted flag are required. It
 * is shared by the new-requester, old-requester and watcher values.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets {
    public class TicketRequesterChangedNotification : Notification
    {
        public HelpDesk.Domain.Model.Users.Rest.User NewRequester { get; set; }

        public HelpDesk.Domain.Model.Users.Rest.User OldRequester { get; set; }

        public HelpDesk.Domain.Model.Users.Rest.User OriginUser { get; set; }

        [Required]
        public int TicketDisplayId { get; set; }

        [Required]
        public string TicketSubject { get; set; }

        [Required]
        public bool TicketDeleted { get; set; }
    }
}
