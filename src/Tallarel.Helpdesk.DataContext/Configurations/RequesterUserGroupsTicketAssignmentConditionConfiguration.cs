/*
 * Entity Framework mapping that stores the many-to-many link between requester user-group
 * assignment conditions and user groups in a named join table.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.Users;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class RequesterUserGroupsTicketAssignmentConditionConfiguration : EntityTypeConfiguration<RequesterUserGroupsTicketAssignmentCondition>
    {
        public RequesterUserGroupsTicketAssignmentConditionConfiguration()
        {
			// A condition can name several requester user groups, and each user group lists the
			// conditions that name it through TicketAssignmentConditions.
			HasMany(t => t.RequesterUserGroups)
                .WithMany(d => d.TicketAssignmentConditions)
                .Map(m =>
                        {
                            // The join table name is set explicitly here.
                            m.ToTable("RequesterUserGroupsTicketAssignmentConditionUserGroups");
                            m.MapRightKey("UserGroup_Id");
                            // Left key refers to the condition configured here, right key to the
                            // UserGroup row.
                            m.MapLeftKey("RequesterUserGroupsTicketAssignmentCondition_Id");
                        }
                );
        }
    }
}
