/*
 * Maps Ticket's generated display number, its relations and some column names. Attachments and
 * approvers are deleted with the ticket, while cascading is off for lookups, users and metric
 * events.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DataContext.Configurations.Tickets
{
    public class TicketConfiguration : EntityTypeConfiguration<Ticket>
    {
        public TicketConfiguration()
        {
            // The database fills DisplayId as an identity value on insert, and EF reads it back.
            Property(ticket => ticket.DisplayId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.HasMany(ticket => ticket.Attachments)
                .WithOptional()
                .WillCascadeOnDelete();

            // Cascade is off for these references, so removing a category, priority or user never
            // deletes tickets along with it.
            this.HasRequired(ticket => ticket.Category).WithMany().WillCascadeOnDelete(false);
            this.HasRequired(ticket => ticket.Priority).WithMany().WillCascadeOnDelete(false);
            this.HasOptional(ticket => ticket.Requester).WithMany().WillCascadeOnDelete(false);
            this.HasOptional(ticket => ticket.CreatorUser).WithMany().WillCascadeOnDelete(false);
            this.HasOptional(ticket => ticket.Assignee).WithMany().WillCascadeOnDelete(false);

            // Approvers point back through the required Ticket navigation and the explicit
            // TicketId column, and they are removed together with their ticket.
            this.HasMany(a => a.Approvers)
                .WithRequired(a => a.Ticket)
                .HasForeignKey(a => a.TicketId)
                .WillCascadeOnDelete(true);

            // Only the name of the Watchers join table is set, so its key columns get EF's default
            // names.
            this.HasMany(t => t.Watchers)
                .WithMany()
                .Map(m => m.ToTable("TicketWatchers"));

            // Cascade is off, so deleting a ticket never deletes metric events through this
            // relation.
            this.HasMany(t => t.MetricEvents)
                .WithOptional(e => e.Ticket)
                .WillCascadeOnDelete(false);

            Property(e => e.DescriptionSearchPhrases)
                .HasColumnName("DescriptionSearchPhrases");

            Property(e => e.Description)
                .HasColumnName("Description");

            Property(ticket => ticket.LegacyCustomFields)
                .HasColumnName("CustomFields");
        }
    }
}
