/*
 * Links TicketRequestorChangedOrigin optionally to its TicketRequesterChangedEvent, with no
 * navigation back; an origin may be saved without it, but deleting the event deletes the origin.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.DataContext.Configurations.ServiceLevelAgreements
{
    public class TicketRequesterChangedOriginConfiguration : EntityTypeConfiguration<TicketRequestorChangedOrigin>
    {
        public TicketRequesterChangedOriginConfiguration()
        {
            HasOptional(e => e.TicketRequesterChangedEvent)
                .WithMany()
                .WillCascadeOnDelete(true);
        }
    }
}
