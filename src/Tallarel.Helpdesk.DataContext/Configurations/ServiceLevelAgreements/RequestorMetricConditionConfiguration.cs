/*
 * Maps RequestorMetricCondition.Values as a one-way many-to-many stored in the join table
 * RequestorMetricCondition, keyed by the condition's Id and each value's Id.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DataContext.Extensions;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;

namespace Tallarel.Helpdesk.DataContext.Configurations.ServiceLevelAgreements
{
    public class RequestorMetricConditionConfiguration : EntityTypeConfiguration<RequestorMetricCondition>
    {
        public RequestorMetricConditionConfiguration()
        {
            HasMany(c => c.Values)
                .WithMany()
                .Map(m =>
                {
                    // Users.Id is the right (value) column of each join row, and
                    // MetricConditions.Id is the left (condition) column.
                    m.MapRightKey("Users.Id");
                    m.MapLeftKey("MetricConditions.Id");
                    m.ToTable("RequestorMetricCondition");
                });
        }
    }
}
