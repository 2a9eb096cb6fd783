/*
 * Stores the user groups held in a requester group condition's Argument in the join table
 * TicketRequesterGroupViewCondition. Column ViewConditions.Id holds the condition and
 * UserGroups.Id holds each group. Groups have no navigation back.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Views
{
	public class TicketRequesterGroupViewConditionConfiguration : EntityTypeConfiguration<TicketRequesterGroupViewCondition>
	{
		public TicketRequesterGroupViewConditionConfiguration()
		{
			this.HasMany(e => e.Argument).WithMany().Map(m =>
			{
				m.MapRightKey("UserGroups.Id");
				m.MapLeftKey("ViewConditions.Id");
				m.ToTable("TicketRequesterGroupViewCondition");
			});
		}
	}
}
