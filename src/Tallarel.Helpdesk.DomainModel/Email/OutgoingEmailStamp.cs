/*
 * Stamps an outgoing email with its recipient, passing the message ID and one of three ticket
 * events (created, comment added, assignee changed) to the base stamp.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Email
{
    public class OutgoingEmailStamp : EmailStamp
    {
        public virtual User To { get; protected set; }

        public OutgoingEmailStamp(User to, string messageId, TicketCreatedEvent ticketCreatedEvent)
            : base(messageId, ticketCreatedEvent)
        {
            To = to;
        }

        public OutgoingEmailStamp(User to, string messageId, TicketCommentAddedEvent comment)
            : base(messageId, comment)
        {
            To = to;
        }

        /// <summary>
        /// Of the two stamp kinds, only outgoing stamps accept an assignee-changed event; incoming
        /// stamps take created or comment events alone.
        /// </summary>
        public OutgoingEmailStamp(User to, string messageId, TicketAssigneeChangedEvent assigneeChangedEvent)
            : base(messageId, assigneeChangedEvent)
        {
            To = to;
        }


        protected OutgoingEmailStamp()
        {

        }
    }
}
