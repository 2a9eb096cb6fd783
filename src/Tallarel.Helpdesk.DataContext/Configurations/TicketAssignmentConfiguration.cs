/*
 * Entity Framework mapping that makes each ticket assignment require a user without cascading
 * deletes.
 */
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class TicketAssignmentConfiguration : EntityTypeConfiguration<TicketAssignment>
    {
        public TicketAssignmentConfiguration()
        {
            // Because the user is required but not cascaded, the database rejects deleting a user
            // who still has assignments.
            this.HasRequired(ta => ta.User).WithMany().WillCascadeOnDelete(false);
        }
    }
}
