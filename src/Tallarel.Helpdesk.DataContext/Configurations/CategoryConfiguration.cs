/*
 * Configures the category table: its key, an optional label, non-null order and visibility flags,
 * and two join tables. Those tables list the user groups allowed to see a restricted category, one
 * table for tickets and one for articles.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Users;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class CategoryConfiguration : EntityTypeConfiguration<Category>
    {
        public CategoryConfiguration()
        {
            HasKey(category => category.Id);
            // With cascade off, deleting a label never deletes the categories that use it in the
            // database.
            HasOptional(category => category.Label).WithMany().WillCascadeOnDelete(false);
            Property(category => category.Order).IsRequired();
            Property(category => category.RestrictedVisibilityForTickets).IsRequired();
            Property(category => category.RestrictedVisibilityForArticles).IsRequired();

            // In the join table, "Categories.Id" holds the category key and "UserGroups.Id" the
            // group key. Ticket visibility and article visibility live in separate tables, so a
            // group can see a category for one and not the other.
            HasMany(category => category.TicketCategoryVisibleForGroups)
                .WithMany(group => group.VisibleRestrictedTicketCategories)
                .Map(m =>
                {
                    m.MapRightKey("UserGroups.Id");
                    m.MapLeftKey("Categories.Id");
                    m.ToTable("TicketCategoriesVisibleForGroups");
                });

            HasMany(category => category.ArticleCategoryVisibleForGroups)
                .WithMany(group => group.VisibleRestrictedArticleCategories)
                .Map(m =>
                {
                    m.MapRightKey("UserGroups.Id");
                    m.MapLeftKey("Categories.Id");
                    m.ToTable("ArticleCategoriesVisibleForGroups");
                });
        }
    }
}
