/*
 * Gives TicketDeletedOrigin an optional reference to its ticket-deleted event, with no inverse
 * navigation, and removes the origin row whenever that event is deleted.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.DataContext.Configurations.ServiceLevelAgreements
{
    public class TicketDeletedOriginConfiguration : EntityTypeConfiguration<TicketDeletedOrigin>
    {
        public TicketDeletedOriginConfiguration()
        {
            HasOptional(e => e.TicketDeletedEvent)
                .WithMany()
                .WillCascadeOnDelete(true);
        }
    }
}
