/*
 * Stores the user groups held in an assignee group condition's Argument in the join table
 * TicketAssigneeGroupViewCondition. Column ViewConditions.Id holds the condition and UserGroups.Id
 * holds each group. Groups have no navigation back.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Views
{
	public class TicketAssigneeGroupViewConditionConfiguration : EntityTypeConfiguration<TicketAssigneeGroupViewCondition>
	{
		public TicketAssigneeGroupViewConditionConfiguration()
		{
			this.HasMany(e => e.Argument).WithMany().Map(m =>
			{
				m.MapRightKey("UserGroups.Id");
				m.MapLeftKey("ViewConditions.Id");
				m.ToTable("TicketAssigneeGroupViewCondition");
			});
		}
	}
}
