/*
 * Stores each listed MetricCondition subtype in one table-per-hierarchy table, told apart by a
 * string column named type that holds the subtype's class name; Id is the key shared by all of
 * them.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.DataContext.Extensions;

namespace Tallarel.Helpdesk.DataContext.Configurations.ServiceLevelAgreements
{
    public class MetricConditionConfiguration : EntityTypeConfiguration<MetricCondition>
    {
        public MetricConditionConfiguration()
        {
            HasKey(vis => vis.Id);

            // Each Map call adds one subtype and its discriminator value, and rows are
            // materialised by matching type, so changing a value here leaves existing rows with
            // the old string unmatched.
            Map<PriorityMetricCondition>(e => {
                e.Requires("type").HasValue("PriorityMetricCondition");
                });

            Map<CategoryMetricCondition>(e => {
                e.Requires("type").HasValue("CategoryMetricCondition");
                });

            Map<RequestorMetricCondition>(e => {
                e.Requires("type").HasValue("RequestorMetricCondition");
                });

            Map<AssigneeMetricCondition>(e => {
                e.Requires("type").HasValue("AssigneeMetricCondition");
                });

            Map<SourceMetricCondition>(e => {
                e.Requires("type").HasValue("SourceMetricCondition");
                });

            Map<RequestorGroupMetricCondition>(e => {
                e.Requires("type").HasValue("RequestorGroupMetricCondition");
                });

            Map<AssigneeGroupMetricCondition>(e => {
                e.Requires("type").HasValue("AssigneeGroupMetricCondition");
                });
        }
    }
}
