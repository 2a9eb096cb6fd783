/*
 * Stores the users held in a requester condition's Argument in the join table
 * TicketRequesterViewCondition. Column ViewConditions.Id holds the condition and Users.Id holds
 * each user. Users keep no navigation back.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Views
{
	public class TicketRequesterViewConditionConfiguration : EntityTypeConfiguration<TicketRequesterViewCondition>
	{
		public TicketRequesterViewConditionConfiguration()
		{
			this.HasMany(e => e.Argument).WithMany().Map(m =>
			{
				m.MapRightKey("Users.Id");
				m.MapLeftKey("ViewConditions.Id");
				m.ToTable("TicketRequesterViewCondition");
			});
		}
	}
}
