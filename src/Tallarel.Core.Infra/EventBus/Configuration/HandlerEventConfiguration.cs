/*
 * Maps handler-event entities with Entity Framework 6, as a shared base for each concrete event
 * and handler-group pair. It sets up the payload and type columns and a required link to the bus
 * event. It also declares three indexes.
 */
using System;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.ModelConfiguration;
using Tallarel.Core.Domain.Model.EventBus;
using System.ComponentModel.DataAnnotations.Schema;

namespace Tallarel.Core.Infra.EventBus.Configuration
{
	public abstract class HandlerEventConfiguration<THandlerEvent, THandlerGroup>
		: EntityTypeConfiguration<THandlerEvent>
		where THandlerEvent : HandlerEvent<THandlerGroup>
		where THandlerGroup : Enum
	{
		private const string CreationDateIndexName = "IX_CreationDate";
		private const string HandleTimestampIndexName = "IX_HandleTimestamp";
		private const string IndexName = "IX_Handled";

		protected HandlerEventConfiguration()
		{
			Property(x => x.DomainEventPayload);

			Property(x => x.DomainEventType);

			// WithMany() takes no argument because the event has no collection of handlers.
			// Deleting a bus event also deletes its handler rows.
			HasRequired(handler => handler.BusEvent)
				.WithMany() // no implicit navigation prop at Event level
				.HasForeignKey(handler => handler.EventId)
				.WillCascadeOnDelete();

			// Handled (order 0) and CreationDate (order 1) together make the composite IX_Handled
			// index, which fits queries that filter on Handled and sort by CreationDate.
			Property(x => x.Handled)
				.HasColumnAnnotation(IndexAnnotation.AnnotationName, new IndexAnnotation(new IndexAttribute(IndexName, 0)));

			// CreationDate belongs to IX_Handled and also gets its own single-column
			// IX_CreationDate index.
			Property(x => x.CreationDate)
				.HasColumnAnnotation(IndexAnnotation.AnnotationName, new IndexAnnotation(new[] { new IndexAttribute(IndexName, 1), new IndexAttribute(CreationDateIndexName, 0) }));

			Property(x => x.HandleTimestamp)
				.HasColumnAnnotation(IndexAnnotation.AnnotationName, new IndexAnnotation(new IndexAttribute(HandleTimestampIndexName, 0)));
		}
	}
}
