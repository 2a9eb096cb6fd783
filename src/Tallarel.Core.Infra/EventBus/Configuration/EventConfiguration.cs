/*
 * Maps the bus event entity for Entity Framework and declares three database indexes on it through
 * column annotations. IX_Handled is a composite index keyed on Handled first and CreationDate
 * second, so unhandled rows can be found by that index and ordered by creation date within it;
 * CreationDate and HandleTimestamp also each get an index of their own.
 */
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Core.Infra.EventBus.Configuration
{
    public class EventConfiguration : EntityTypeConfiguration<Tallarel.Core.Domain.Model.EventBus.BusEvent>
    {
        private const string CreationDateIndexName = "IX_CreationDate";
        private const string HandleTimestampIndexName = "IX_HandleTimestamp";
        private const string IndexName = "IX_Handled";

        public EventConfiguration()
        {
            Property(@event => @event.DomainEventPayload);
            Property(@event => @event.DomainEventType);

            Property(@event => @event.Handled)
                .HasColumnAnnotation(IndexAnnotation.AnnotationName,
                    new IndexAnnotation(new System.ComponentModel.DataAnnotations.Schema.IndexAttribute(IndexName)
                    {
                        Order = 0
                    }));

            // CreationDate belongs to two indexes, so both attributes go into one IndexAnnotation.
            // Order 1 places it after Handled in IX_Handled, while Order 0 makes it the only key
            // of IX_CreationDate.
            Property(@event => @event.CreationDate)
                .HasColumnAnnotation(IndexAnnotation.AnnotationName,
                    new IndexAnnotation(new System.ComponentModel.DataAnnotations.Schema.IndexAttribute[]
                    {
                        new System.ComponentModel.DataAnnotations.Schema.IndexAttribute(IndexName) {Order = 1},
                        new System.ComponentModel.DataAnnotations.Schema.IndexAttribute(CreationDateIndexName)
                        {
                            Order = 0
                        }
                    }));

            Property(@event => @event.HandleTimestamp)
                .HasColumnAnnotation(IndexAnnotation.AnnotationName,
                    new IndexAnnotation(new System.ComponentModel.DataAnnotations.Schema.IndexAttribute(HandleTimestampIndexName)
                    {
                        Order = 0
                    }));
        }
    }
}
