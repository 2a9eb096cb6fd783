/*
 * Links each PriorityMetricCondition to its Values through the join table
 * PrioritiesMetricCondition, with no navigation back from the value side.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;

namespace Tallarel.Helpdesk.DataContext.Configurations.ServiceLevelAgreements
{
    public class PriorityMetricConditionConfiguration : EntityTypeConfiguration<PriorityMetricCondition>
    {
        public PriorityMetricConditionConfiguration()
        {
            HasMany(c => c.Values)
                .WithMany()
                .Map(m =>
                {
                    // The right key holds the value's Id and the left key the condition's; the
                    // dotted names are literal column names.
                    m.MapRightKey("Priorities.Id");
                    m.MapLeftKey("MetricConditions.Id");
                    m.ToTable("PrioritiesMetricCondition");
                });
        }
    }
}
