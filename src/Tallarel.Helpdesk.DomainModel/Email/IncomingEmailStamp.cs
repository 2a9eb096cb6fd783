/*
 * Stamps an incoming email with its sender, passing the message ID and either a ticket-created
 * event or a comment-added event to the base stamp.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Email
{
    public class IncomingEmailStamp : EmailStamp
    {
        public virtual User From { get; protected set; }

        public IncomingEmailStamp(User from, string messageId, TicketCreatedEvent ticketCreatedEvent)
            : base(messageId, ticketCreatedEvent)
        {
            From = from;
        }

        public IncomingEmailStamp(User from, string messageId, TicketCommentAddedEvent comment)
            : base(messageId, comment)
        {
            From = from;
        }

        /// <summary>
        /// Leaves From null and leaves base state to the base parameterless constructor.
        /// </summary>
        public IncomingEmailStamp()
        {

        }
    }
}
