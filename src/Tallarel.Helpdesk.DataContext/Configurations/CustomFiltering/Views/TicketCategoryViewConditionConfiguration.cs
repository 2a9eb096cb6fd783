/*
 * Stores the categories held in a category condition's Argument in the join table
 * TicketCategoryViewCondition. Column ViewConditions.Id holds the condition and Categories.Id
 * holds each category. Categories have no navigation back.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Views
{
	public class TicketCategoryViewConditionConfiguration : EntityTypeConfiguration<TicketCategoryViewCondition>
	{
		public TicketCategoryViewConditionConfiguration()
		{
			this.HasMany(e => e.Argument).WithMany()
				.Map(e =>
				{
					e.MapRightKey("Categories.Id");
					e.MapLeftKey("ViewConditions.Id");
					e.ToTable("TicketCategoryViewCondition");
				});
		}
	}
}
