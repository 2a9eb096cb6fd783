/*
 * Stamps a ticket email in either direction with an explicit sender and recipient. It references
 * the ticket and, when built from a TicketEvent, also the event behind the email.
 */
using Tallarel.Core.Domain.Entity.Utils.Email;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Email
{
    public class TicketEmailStamp : EmailStamp
    {
        public TicketEmailStamp(EmailStampDirection direction, User from, User to, string messageId, Ticket ticket)
            : base(direction, from, to, messageId)
        {
            Ticket = ticket;
        }

        /// <summary>
        /// Chains to the ticket constructor with ticketEvent.Ticket, so a null ticketEvent throws
        /// before TicketEvent is set.
        /// </summary>
        public TicketEmailStamp(EmailStampDirection direction, User from, User to, string messageId, TicketEvent ticketEvent)
            : this(direction, from, to, messageId, ticketEvent.Ticket)
        {
            TicketEvent = ticketEvent;
        }

        protected TicketEmailStamp()
        {
        }

        public virtual Ticket Ticket { get; protected set; }

        public virtual TicketEvent TicketEvent { get; protected set; }
    }
}
