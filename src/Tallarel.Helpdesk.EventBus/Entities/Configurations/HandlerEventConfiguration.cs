/*
 * Entity Framework mapping for HandlerEvent with the same index layout as the bus event table.
 * IX_Handled covers Handled and then CreationDate, which serves the worker's oldest-unhandled
 * lookup, and IX_CreationDate and IX_HandleTimestamp are single-column indexes.
 */
namespace Tallarel.Helpdesk.EventBus.Entities.Configurations
{
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.ModelConfiguration;
    using System.Data.Entity.ModelConfiguration.Conventions;

    /// <summary>
    /// EF configuration for HandlerEvent entity.
    /// </summary>
    public class HandlerEventConfiguration : EntityTypeConfiguration<HandlerEvent>
    {
        private const string IndexName = "IX_Handled";
        private const string HandleTimestampIndexName = "IX_HandleTimestamp";
        private const string CreationDateIndexName = "IX_CreationDate";

        public HandlerEventConfiguration()
        {            
            // Payload and type use convention mapping only.
            Property(@event => @event.DomainEventPayload);
            Property(@event => @event.DomainEventType);
            Property(@event => @event.Handled)
                .HasColumnAnnotation(IndexAnnotation.AnnotationName, new IndexAnnotation(new IndexAttribute(IndexName, 0)));
            // The second IndexAttribute argument is the column's position in the index, so Handled
            // at 0 leads and CreationDate at 1 sets the order within each Handled value.
            Property(@event => @event.CreationDate)
                .HasColumnAnnotation(IndexAnnotation.AnnotationName, new IndexAnnotation(new[] { new IndexAttribute(IndexName, 1), new IndexAttribute(CreationDateIndexName, 0) }));
            Property(@event => @event.HandleTimestamp)
                .HasColumnAnnotation(IndexAnnotation.AnnotationName, new IndexAnnotation(new[] { new IndexAttribute(HandleTimestampIndexName, 0) }));
        }
    }
}
