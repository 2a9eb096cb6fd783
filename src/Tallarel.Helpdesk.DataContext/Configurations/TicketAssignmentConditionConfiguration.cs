/*
 * Entity Framework mapping that stores conditions in TicketAssignmentConditions, keyed by Id, each
 * owned by one ticket assignment.
 */
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class TicketAssignmentConditionConfiguration : EntityTypeConfiguration<TicketAssignmentCondition>
    {
        public TicketAssignmentConditionConfiguration()
        {
            this.ToTable("TicketAssignmentConditions");
            this.HasKey(c => c.Id);
            // Every condition needs a ticket assignment, and deleting the assignment deletes its
            // conditions through cascade.
            this.HasRequired(c => c.TicketAssignment)
                .WithMany(c => c.TicketAssignmentConditions)
                .WillCascadeOnDelete(true);
        }
    }
}
