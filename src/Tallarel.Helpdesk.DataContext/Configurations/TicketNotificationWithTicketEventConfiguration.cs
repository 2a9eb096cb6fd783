/*
 * Entity Framework mapping that gives event-based ticket notifications an optional link to a
 * ticket event.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.Notifications.Tickets;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class TicketNotificationWithTicketEventConfiguration : EntityTypeConfiguration<TicketNotificationWithTicketEvent>
    {
        public TicketNotificationWithTicketEventConfiguration()
        {
            // Deleting a ticket event deletes the notifications that point at it through cascade.
            this.HasOptional(x => x.TicketEvent).WithMany().WillCascadeOnDelete(true);
        }
    }
}
