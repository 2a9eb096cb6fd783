/*
 * Extends the shared event-bus handler-event mapping with a database index on the Group column of
 * HandlerEvent.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure.Annotations;
using Tallarel.BusinessView.Domain.Model.EventBus;
using Tallarel.Core.Infra.EventBus.Configuration;

namespace Tallarel.BusinessView.DataContext.Configurations.EventBus
{
    public class HandlerEventConfiguration : HandlerEventConfiguration<HandlerEvent, HandlerGroup>
    {
        private const string GroupIndexName = "IX_Group";
        public HandlerEventConfiguration()
        {
            // Order 0 makes Group the first column of the index named by GroupIndexName.
            Property(@event => @event.Group)
                .HasColumnAnnotation(
                    "Index",
                    new IndexAnnotation(
                        new IndexAttribute(GroupIndexName) { Order = 0 }));
        }
    }
}
