/*
 * Defines bulk ticket requests. TicketsDelete lists Guid ids. BaseTicketUpdate holds assignee,
 * category, comment, priority and status fields wrapped in PropertyUpdater, and both TicketUpdate
 * and TicketsUpdate extend it. TicketsUpdate pairs that base with a list of string ids.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.Helpdesk.RestModels.Update
{
    public class TicketsDelete
    {
        public System.Collections.Generic.IEnumerable<System.Guid> Ids { get; set; }
    }

    public abstract class BaseTicketUpdate
    {
        public PropertyUpdater<int?> AssigneeId { get; set; }

        public PropertyUpdater<string> CategoryId { get; set; }

        public PropertyUpdater<NewTicketCommentByAgent> Comment { get; set; }

        public PropertyUpdater<string> PriorityId { get; set; }

        public PropertyUpdater<TicketStatus> Status { get; set; }
    }

    public class TicketsUpdate : BaseTicketUpdate
    {
        public System.Collections.Generic.IEnumerable<string> Ids { get; set; }
    }
}
