/*
 * One payload serves public and internal comments from users or automations across eight
 * discriminator values. Nothing in the class itself marks public or internal. The content is
 * required, while the author is optional and may be null.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets {
    public class TicketCommentAddedNotification : Notification
    {
        public HelpDesk.Domain.Model.Users.Rest.User CommentAuthor { get; set; }

        [Required]
        public string CommentContent { get; set; }

        [Required]
        public int TicketDisplayId { get; set; }

        [Required]
        public string TicketSubject { get; set; }

        [Required]
        public bool TicketDeleted { get; set; }
    }
}
