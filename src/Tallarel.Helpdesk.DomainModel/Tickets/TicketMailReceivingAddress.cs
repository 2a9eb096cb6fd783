/*
 * Holds one To or Cc address of a ticket, with its position. The internal constructor limits
 * creation to this assembly, where Ticket's mail constructor builds these.
 */
namespace Tallarel.Helpdesk.DomainModel.Tickets
{
    using System;

    public class TicketMailReceivingAddress
    {
        internal TicketMailReceivingAddress() { }

        public Guid TicketId { get; internal set; }

        public virtual Ticket Ticket { get; internal set; }

        public int Order { get; internal set; }

        public string Email { get; internal set; }

        public TicketMailReceivingAddressType Type { get; internal set; }
    }
}
