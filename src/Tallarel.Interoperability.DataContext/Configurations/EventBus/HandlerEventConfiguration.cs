/*
 * Extends the base handler-event mapping with an index on the Group column.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure.Annotations;
using System.Linq.Expressions;
using Tallarel.Core.Infra.EventBus.Configuration;
using Tallarel.Interoperability.Domain.Model.EventBus;
using JetBrains.Annotations;

namespace Tallarel.Interoperability.DataContext.Configurations.EventBus
{
    public class HandlerEventConfiguration : HandlerEventConfiguration<HandlerEvent, HandlerGroup>
    {
        private const string GroupIndexName = "IX_Group";

        public HandlerEventConfiguration()
        {
            // Order 0 makes Group the first column of IX_Group. Any other property annotated with
            // the same index name would be added to it, forming a composite index.
            Property(@event => @event.Group).HasColumnAnnotation(IndexAnnotation.AnnotationName, new IndexAnnotation(new IndexAttribute(GroupIndexName, order: 0)));
        }
    }
}
