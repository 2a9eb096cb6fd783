/*
 * Ties TicketEmailStamp to a ticket, which it must have, and optionally to one ticket event;
 * deleting either the ticket or that event deletes the stamp.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.Email;

namespace Tallarel.Helpdesk.DataContext.Configurations.Email.Stamp
{
    public class TicketEmailStampConfiguration : EntityTypeConfiguration<TicketEmailStamp>
    {
        public TicketEmailStampConfiguration()
        {
            HasOptional<Helpdesk.DomainModel.TicketEvents.TicketEvent>(s => s.TicketEvent).WithMany().WillCascadeOnDelete(true);
            // Required: a stamp cannot be saved without a ticket.
            HasRequired<Helpdesk.DomainModel.Tickets.Ticket>(s => s.Ticket).WithMany().WillCascadeOnDelete(true);
        }
    }
}
