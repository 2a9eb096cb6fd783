/*
 * Entity Framework mapping that stores the many-to-many link between department ticket-assignment
 * conditions and departments in a named join table.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.Users;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class DepartmentTicketAssignmentConditionConfiguration : EntityTypeConfiguration<DepartmentTicketAssignmentCondition>
    {
        public DepartmentTicketAssignmentConditionConfiguration()
        {
            // Each condition can cover several departments, and each department lists every
            // condition that names it through TicketAssignmentConditions.
            this.HasMany(t => t.Departments)
                .WithMany(d => d.TicketAssignmentConditions)
                .Map(m =>
                        {
                            // A fixed table name keeps the join table's name under this code's
                            // control.
                            m.ToTable("DepartmentDepartmentTicketAssignmentConditions");
                            m.MapRightKey("Department_Id");
                            // Left key refers to the condition entity configured here, right key
                            // to Department.
                            m.MapLeftKey("DepartmentTicketAssignmentCondition_Id");
                        }
                );
        }
    }
}
