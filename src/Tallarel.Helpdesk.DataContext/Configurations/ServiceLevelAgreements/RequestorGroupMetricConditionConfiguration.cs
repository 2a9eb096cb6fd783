/*
 * Maps RequestorGroupMetricCondition.Values as many-to-many through the join table
 * RequestorGroupsMetricCondition; WithMany() without an argument means the value type keeps no
 * collection of conditions.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;

namespace Tallarel.Helpdesk.DataContext.Configurations.ServiceLevelAgreements
{
    public class RequestorGroupMetricConditionConfiguration : EntityTypeConfiguration<RequestorGroupMetricCondition>
    {
        public RequestorGroupMetricConditionConfiguration()
        {
            HasMany(c => c.Values)
                .WithMany()
                .Map(m =>
                {
                    // UserGroups.Id names the value column and MetricConditions.Id names the
                    // condition column.
                    m.MapRightKey("UserGroups.Id");
                    m.MapLeftKey("MetricConditions.Id");
                    m.ToTable("RequestorGroupsMetricCondition");
                });
        }
    }
}
