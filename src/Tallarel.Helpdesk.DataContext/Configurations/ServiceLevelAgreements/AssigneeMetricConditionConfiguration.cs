/*
 * Stores each assignee condition's Values as a one-way many-to-many link to users in the
 * AssigneeMetricCondition join table.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;

namespace Tallarel.Helpdesk.DataContext.Configurations.ServiceLevelAgreements
{
    public class AssigneeMetricConditionConfiguration : EntityTypeConfiguration<AssigneeMetricCondition>
    {
        public AssigneeMetricConditionConfiguration()
        {
            this.HasMany(c => c.Values)
                .WithMany()
                .Map(m =>
                    {
                        // The join column names are fixed here, so renaming them also means
                        // changing the existing table.
                        m.MapRightKey("Users.Id");
                        m.MapLeftKey("MetricConditions.Id");
                        m.ToTable("AssigneeMetricCondition");
                    });
        }
    }
}
