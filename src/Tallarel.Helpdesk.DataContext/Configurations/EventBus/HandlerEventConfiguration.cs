/*
 * Maps HandlerEvent on top of the generic HandlerEventConfiguration base for HandlerEvent and
 * HandlerGroup, adding a single index on the Group property.
 */
using Tallarel.Core.Infra.EventBus.Configuration;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.Infrastructure.Annotations;

namespace Tallarel.Helpdesk.DataContext.Configurations.EventBus
{
    public class HandlerEventConfiguration : HandlerEventConfiguration<HandlerEvent, HandlerGroup>
    {
        private const string GroupIndexName = "IX_Group";

        public HandlerEventConfiguration()
        {
            // Order 0 makes Group the first column of IX_Group; any other property annotated with
            // the same index name would join this index.
            Property(@event => @event.Group)
                .HasColumnAnnotation("Index", new IndexAnnotation(new IndexAttribute(GroupIndexName, 0)));
        }
    }
}
