/*
 * Assignee change event with old and new full names; the nullable bool lets the removal flag be
 * absent.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.TicketEvent
{
    public class TicketAssigneeChangedEvent : TicketEvent
    {
        public string NewAssigneeFullName { get; set; }
        public string OldAssigneeFullName { get; set; }
        public bool? TicketAssignmentRemoved { get; set; }
    }
}
