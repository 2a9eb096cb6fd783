/*
 * Entity Framework mapping for automations: an index on Deleted, and conditions and actions that
 * each belong to one automation.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class TicketAutomationConfiguration : EntityTypeConfiguration<Automation>
    {
        public TicketAutomationConfiguration()
        {
            // IX_DELETED indexes the Deleted flag by itself.
            this.Property(a => a.Deleted).HasColumnAnnotation("Index", new IndexAnnotation(new IndexAttribute("IX_DELETED")));
            // Each condition needs an automation, and deleting the automation deletes its
            // conditions through cascade.
            this.HasMany(a => a.Conditions).WithRequired(a => a.Automation).WillCascadeOnDelete();
            // Actions follow the same rule and are deleted along with their automation.
            this.HasMany(a => a.Actions).WithRequired(a => a.Automation).WillCascadeOnDelete();
        }
    }
}
