/*
 * Stores a ticket's mail receiving addresses as rows that are deleted with their ticket, with an
 * index on Email for lookups by address.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DataContext.Configurations.Tickets
{
    public class TicketMailReceivingAddressConfiguration : EntityTypeConfiguration<TicketMailReceivingAddress>
    {
        public TicketMailReceivingAddressConfiguration()
        {
            // The key is the ticket plus Order, so each position within a ticket holds one
            // address.
            HasKey(x => new { x.TicketId, x.Order });

            HasRequired(x => x.Ticket)
                .WithMany(t => t.MailReceivingAddresses)
                .HasForeignKey(x => x.TicketId)
                .WillCascadeOnDelete(true);
            
            HasIndex(x => x.Email);
        }
    }
}
