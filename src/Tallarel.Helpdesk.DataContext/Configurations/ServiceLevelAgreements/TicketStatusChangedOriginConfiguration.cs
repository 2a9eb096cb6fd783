/*
 * Maps TicketStatusChangedOrigin's optional TicketStatusChangedEvent reference as a one-way link;
 * an origin may have no event, and deleting its event cascades to the origin.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.DataContext.Configurations.ServiceLevelAgreements
{
    public class TicketStatusChangedOriginConfiguration : EntityTypeConfiguration<TicketStatusChangedOrigin>
    {
        public TicketStatusChangedOriginConfiguration()
        {
            HasOptional(e => e.TicketStatusChangedEvent)
                .WithMany()
                .WillCascadeOnDelete(true);
        }
    }
}
