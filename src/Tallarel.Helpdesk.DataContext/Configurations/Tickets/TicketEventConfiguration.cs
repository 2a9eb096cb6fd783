/*
 * Maps TicketEvent with an index on Type and a required ticket whose deletion removes its events.
 * Its optional links to a user, automation action, automation run and fixed asset never cascade.
 * Each event-specific column name is pinned with an event-kind prefix, such as
 * TicketCreatedEvent_, so renaming a property does not rename its column.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DataContext.Configurations.Tickets
{
    public class TicketEventConfiguration : EntityTypeConfiguration<TicketEvent>
    {
        public TicketEventConfiguration()
        {
            // IX_TYPE is a non-unique index, because the IndexAttribute sets no IsUnique, and it
            // helps queries that filter events by Type.
            Property(e => e.Type)
                .HasColumnAnnotation(IndexAnnotation.AnnotationName, new IndexAnnotation(new System.ComponentModel.DataAnnotations.Schema.IndexAttribute("IX_TYPE")));

            // Every event needs a ticket; Ticket.Events is the inverse collection, and deleting a
            // ticket deletes all its events.
            this.HasRequired(ticketEvent => ticketEvent.Ticket)
                .WithMany(ticket => ticket.Events)
                .WillCascadeOnDelete(true);

            // User is optional and does not cascade, so removing a user never deletes the events
            // that refer to them.
            this.HasOptional(ticketEvent => ticketEvent.User)
                .WithMany()
                .WillCascadeOnDelete(false);

            // Changing any name string below renames a database column and needs a matching schema
            // change, or reads and writes hit a column that does not exist.
            Property(e => e.Subject)
                .HasColumnName("TicketCreatedEvent_Subject");

            Property(e => e.NewSubject)
                .HasColumnName("TicketSubjectChangedEvent_NewSubject");

            Property(e => e.OldSubject)
                .HasColumnName("TicketSubjectChangedEvent_OldSubject");

            Property(e => e.NewStatus)
                .HasColumnName("TicketStatusChangedEvent_NewStatus");

            Property(e => e.OldStatus)
                .HasColumnName("TicketStatusChangedEvent_OldStatus");

            Property(e => e.NewWorkingTime)
                .HasColumnName("TicketWorkingTimeChangedEvent_NewWorkingTime");

            Property(e => e.OldWorkingTime)
                .HasColumnName("TicketWorkingTimeChangedEvent_OldWorkingTime");

            Property(e => e.Content)
                .HasColumnName("TicketCommentAddedEvent_Content");

            Property(e => e.ContentSearchPhrases)
                .HasColumnName("TicketCommentAddedEvent_ContentSearchPhrases");

            Property(e => e.ByAdminOrAgent)
                .HasColumnName("TicketCommentAddedEvent_ByAdminOrAgent");

            Property(e => e.IsInternal)
                .HasColumnName("TicketCommentAddedEvent_IsInternal");

            Property(e => e.NewApprovalPathType)
                .HasColumnName("ChangedApprovalTypeEvent_NewApprovalPathType");

            Property(e => e.OldApprovalPathType)
                .HasColumnName("ChangedApprovalTypeEvent_OldApprovalPathType");

            Property(e => e.Accepted)
                .HasColumnName("ApproverDecisionTakenEvent_Accepted");

            Property(e => e.AnotherTicketDisplayId)
                .HasColumnName("TicketMergedWithAnotherEvent_AnotherTicketDisplayId");

            Property(e => e.AnotherTicketId)
                .HasColumnName("TicketMergedWithAnotherEvent_AnotherTicketId");

            Property(e => e.AnotherTicketSubject)
                .HasColumnName("TicketMergedWithAnotherEvent_AnotherTicketSubject");

            // Unlike its neighbours, this property's name already includes its prefix, so the two
            // merge reasons are separate properties with separate columns.
            Property(e => e.TicketMergedWithAnotherEvent_MergeReasonDescription)
                .HasColumnName("TicketMergedWithAnotherEvent_MergeReasonDescription");

            // RelatedStatusChangeEventId is mapped as a plain column rather than a relationship,
            // so nothing checks that the event it names exists.
            Property(e => e.RelatedStatusChangeEventId)
                .HasColumnName("TicketMergedWithAnotherEvent_RelatedStatusChangeEventId");

            Property(e => e.MergedTicketDisplayId)
                .HasColumnName("TicketMergedWithThisEvent_MergedTicketDisplayId");

            Property(e => e.MergedTicketId)
                .HasColumnName("TicketMergedWithThisEvent_MergedTicketId");

            Property(e => e.MergedTicketSubject)
                .HasColumnName("TicketMergedWithThisEvent_MergedTicketSubject");

            Property(e => e.TicketMergedWithThisEvent_MergeReasonDescription)
                .HasColumnName("TicketMergedWithThisEvent_MergeReasonDescription");

            // Both id lists are stored as serialized values in single columns, so their ids are
            // not checked against event rows.
            Property(e => e.SucceededActionEventIdsSerialized)
                .HasColumnName("TicketAutomationRunEvent_SucceededActionEventIdsSerialized");

            Property(e => e.FailedActionEventIdsSerialized)
                .HasColumnName("TicketAutomationRunEvent_FailedActionEventIdsSerialized");

            Property(e => e.LinkType)
                .HasColumnName("TicketLinkChangedEvent_LinkType");

            // Action and AutomationRun have no inverse collection and cascade is off, so deleting
            // either one does not delete events.
            this.HasOptional(e => e.Action)
                .WithMany()
                .WillCascadeOnDelete(false);

            this.HasOptional(e => e.AutomationRun)
                .WithMany()
                .WillCascadeOnDelete(false);

            // FixedAssetId is exposed as the foreign key, so an event can be linked to an asset by
            // id without loading the asset.
            this.HasOptional(e => e.FixedAsset)
                .WithMany()
                .HasForeignKey(e => e.FixedAssetId)
                .WillCascadeOnDelete(false);
        }
    }
}
