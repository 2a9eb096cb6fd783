/*
 * Maps TicketAssignmentDepartmentFilter's DepartmentId to the Department_Id column and uses it as
 * the foreign key of a required department link.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketAssignments;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Filter
{
    public class TicketAssignmentDepartmentFilterConfiguration : EntityTypeConfiguration<TicketAssignmentDepartmentFilter>
    {
        public TicketAssignmentDepartmentFilterConfiguration()
        {
            Property(f => f.DepartmentId)
                .HasColumnName("Department_Id");

            // Required with cascade: a filter cannot be saved without a department, and deleting
            // that department deletes its filter rows too.
            HasRequired(f => f.Department)
                .WithMany()
                .HasForeignKey(f => f.DepartmentId)
                .WillCascadeOnDelete();
        }
    }
}
