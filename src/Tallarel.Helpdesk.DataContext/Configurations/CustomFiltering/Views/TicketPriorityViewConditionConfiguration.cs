/*
 * Stores the priorities held in a priority condition's Argument in the join table
 * TicketPriorityViewCondition. Column ViewConditions.Id holds the condition and Priorities.Id
 * holds each priority. Priorities have no navigation back.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Views
{
	public class TicketPriorityViewConditionConfiguration : EntityTypeConfiguration<TicketPriorityViewCondition>
	{
		public TicketPriorityViewConditionConfiguration()
		{
			this.HasMany(e => e.Argument).WithMany()
				.Map(m =>
				{
					m.MapRightKey("Priorities.Id");
					m.MapLeftKey("ViewConditions.Id");
					m.ToTable("TicketPriorityViewCondition");
				});
		}
	}
}
