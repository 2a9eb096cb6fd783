/*
 * Extends the shared event-bus handler event mapping for this context's HandlerEvent and
 * HandlerGroup types by adding a database index on the Group column.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure.Annotations;
using Tallarel.Core.Infra.EventBus.Configuration;
using Tallarel.SecurityDashboard.Domain.Model.EventBus;

namespace Tallarel.SecurityDashboard.DataContext.Configurations.EventBus
{
    public class HandlerEventConfiguration
        : Core.Infra.EventBus.Configuration.HandlerEventConfiguration<HandlerEvent, HandlerGroup>
    {
        private const string GroupIndexName = "IX_Group";

        public HandlerEventConfiguration()
        {
            // Column order 0 puts Group first in IX_Group. Any other property annotated with the
            // same index name would join it as a composite index.
            Property(@event => @event.Group)
                .HasColumnAnnotation(
                    IndexAnnotation.AnnotationName,
                    new IndexAnnotation(new IndexAttribute(GroupIndexName, 0)));
        }
    }
}
