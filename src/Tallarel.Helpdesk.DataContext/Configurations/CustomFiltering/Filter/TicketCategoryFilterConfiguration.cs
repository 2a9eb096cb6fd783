/*
 * Ties each ticket category filter to a required Category through CategoryId. Deleting the
 * category cascades and deletes its filters.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Filter
{
	public class TicketCategoryFilterConfiguration : EntityTypeConfiguration<TicketCategoryFilter>
	{
		public TicketCategoryFilterConfiguration()
		{
			// The key property lives in column Category_Id2, and the HasForeignKey call below must
			// keep naming this same property.
			this.Property(f => f.CategoryId).HasColumnName("Category_Id2");

			this.HasRequired<Category>(f => f.Category).WithMany().HasForeignKey(f => f.CategoryId).WillCascadeOnDelete();
		}
	}
}
