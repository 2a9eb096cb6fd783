/*
 * Maps ArticleCategoryFilter's CategoryId to the Category_Id column and makes it the foreign key
 * of a required category link, so deleting a category deletes the article filters that reference
 * it.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Articles;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Filter
{
    public class ArticleCategoryFilterConfiguration : EntityTypeConfiguration<ArticleCategoryFilter>
    {
        public ArticleCategoryFilterConfiguration()
        {
            Property(f => f.CategoryId)
                .HasColumnName("Category_Id");

            HasRequired(f => f.Category)
                .WithMany()
                .HasForeignKey(f => f.CategoryId)
                .WillCascadeOnDelete();
        }
    }
}
