/*
 * Entity Framework mapping that stores the many-to-many link between category ticket-assignment
 * conditions and categories in a named join table.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.Users;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class CategoryTicketAssignmentConditionConfiguration : EntityTypeConfiguration<CategoryTicketAssignmentCondition>
    {
        public CategoryTicketAssignmentConditionConfiguration()
        {
			// Both sides hold collections: a condition can list several categories, and a category
			// lists every condition that refers to it.
			HasMany(t => t.Categories)
				.WithMany(d => d.TicketAssignmentConditions)
                .Map(m =>
                        {
                            // An explicit table name overrides the join table name Entity
                            // Framework would otherwise derive.
                            m.ToTable("CategoryCategoryTicketAssignmentConditions");
                            m.MapRightKey("Category_Id");
                            // The left key points at the condition being configured; the right key
                            // at Category.
                            m.MapLeftKey("CategoryTicketAssignmentCondition_Id");
                        }
                );

        }
    }
}
