/*
 * Maps TicketMetricEvent with Id as its key, a composite index on the main-overrun flag followed
 * by OverRunDate, and an optional origin whose deletion deletes the events that reference it.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using System.Data.Entity.Infrastructure.Annotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Tallarel.Helpdesk.DataContext.Configurations.TicketMetricEvents
{
    public class TicketMetricEventConfiguration : EntityTypeConfiguration<TicketMetricEvent>
    {
        public TicketMetricEventConfiguration()
        {
            HasKey(e => e.Id);

            HasIndex(e => new { e.IsTicketMainOverRunEvent, e.OverRunDate });
            
            HasOptional(e => e.EventOrigin).WithMany().WillCascadeOnDelete(true);
        }
    }
}
