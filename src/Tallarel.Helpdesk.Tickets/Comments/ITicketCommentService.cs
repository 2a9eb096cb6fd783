/*
 * Declares a single operation that attaches a comment event to a ticket, optionally along with
 * watchers added alongside it.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Tickets.Comments
{
    public interface ITicketCommentService
    {
        /// <summary>
        /// watchersAdded defaults to null, so callers that add no watchers may omit it.
        /// </summary>
        void AddComment(Ticket ticket, TicketCommentAddedEvent comment, IEnumerable<User> watchersAdded = null);
    }
}
