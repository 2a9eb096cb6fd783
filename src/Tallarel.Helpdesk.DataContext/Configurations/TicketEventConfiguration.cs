/*
 * Ties each ticket event to a required ticket, listed in that ticket's Events and deleted with it.
 * It also gives each event an optional user through UserId without cascade, so deleting a user
 * does not delete that user's events.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class TicketEventConfiguration : EntityTypeConfiguration<TicketEvent>
    {
        public TicketEventConfiguration()
        {
            HasRequired(ticketEvent => ticketEvent.Ticket)
                .WithMany(ticket => ticket.Events)
                .WillCascadeOnDelete();

            HasOptional(ticketEvent => ticketEvent.User)
                .WithMany()
                .HasForeignKey(ticketEvent => ticketEvent.UserId)
                .WillCascadeOnDelete(false);
        }
    }
}
