/*
 * Stores each category condition's Values as a one-way many-to-many link to categories, with no
 * navigation on the category side.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;


namespace Tallarel.Helpdesk.DataContext.Configurations.ServiceLevelAgreements
{
    public class CategoryMetricConditionConfiguration : EntityTypeConfiguration<CategoryMetricCondition>
    {
        public CategoryMetricConditionConfiguration()
        {
            this.HasMany(c => c.Values)
                .WithMany()
                .Map(m =>
                {
                    // Both key names include a dot and are used as the column names.
                    m.MapRightKey("Categories.Id");
                    m.MapLeftKey("MetricConditions.Id");
                    m.ToTable("CategoriesMetricCondition");
                });
        }
    }
}
