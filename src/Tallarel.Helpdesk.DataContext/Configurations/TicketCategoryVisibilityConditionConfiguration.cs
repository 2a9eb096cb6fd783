/*
 * Entity Framework mapping that links category visibility conditions to categories many-to-many.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class TicketCategoryVisibilityConditionConfiguration : EntityTypeConfiguration<TicketCategoryVisibilityCondition>
    {
        public TicketCategoryVisibilityConditionConfiguration()
        {
            // Category has no navigation back, so Entity Framework names the join table by
            // convention.
            this.HasMany(t => t.Categories).WithMany();
        }
    }
}
