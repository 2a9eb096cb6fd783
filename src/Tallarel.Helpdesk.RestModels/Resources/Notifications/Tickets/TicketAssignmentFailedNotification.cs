/*
 * Ticket fields for a failed assignment. Unlike its sibling classes, none of its properties
 * carries [Required], so validation places no demand on them.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets
{
    public class TicketAssignmentFailedNotification : Notification
    {
        public int TicketDisplayId { get; set; }

        public string TicketSubject { get; set; }

        public bool TicketDeleted { get; set; }
    }
}
