/*
 * A flat search document for one ticket comment. It records the parent ticket id, the internal
 * flag and a flattened Origin, so comments can be filtered by ticket or by source.
 */
using System;

namespace Tallarel.Helpdesk.Search.Models
{
    public class TicketComment
    {
        public Guid Id { get; set; }
        public Guid TicketId { get; set; }
        public Origin Origin { get; set; }
        public string Content { get; set; }
        public bool IsInternal { get; set; }

        public TicketComment()
        {
        }

        public TicketComment(DomainModel.TicketEvents.TicketCommentAddedEvent ticketComment)
        {
            Id = ticketComment.Id;
            Content = ticketComment.Content;
            // Comparing with true turns any value other than true into false, including null if
            // the source is nullable.
            IsInternal = ticketComment.IsInternal == true;
            // The origin type is stored as its name, the user id stays null for origins without a
            // user, and the automation run id becomes a string or null.
            Origin = new Origin
            {
                OriginType = ticketComment.Origin.Type.ToString(),
                UserId = ticketComment.Origin.User?.Id,
                AutomationRunId = ticketComment.Origin.AutomationRunId != null ? ticketComment.Origin.AutomationRunId.Value.ToString() : null
            };
            TicketId = ticketComment.Ticket.Id;
        }
    }
}
