/*
 * Makes CategoryId the foreign key of TicketAssignmentCategoryFilter's required category link, so
 * deleting a category deletes the filters pointing at it.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketAssignments;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Filter
{
    public class TicketAssignmentCategoryFilterConfiguration : EntityTypeConfiguration<TicketAssignmentCategoryFilter>
    {
        public TicketAssignmentCategoryFilterConfiguration()
        {
            // Stored as Category_Id1, not as Category_Id like the article filter mapping, so it
            // must stay matched to the schema's column name.
            Property(f => f.CategoryId)
                .HasColumnName("Category_Id1");

            HasRequired(f => f.Category)
                .WithMany()
                .HasForeignKey(f => f.CategoryId)
                .WillCascadeOnDelete();
        }
    }
}
