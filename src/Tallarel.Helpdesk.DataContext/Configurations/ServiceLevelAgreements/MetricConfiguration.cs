/*
 * Maps Metric with Id as its key, a required link to its ServiceLevelAgreement and a collection of
 * conditions.
 */
using Tallarel.Helpdesk.DataContext.Extensions;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations.ServiceLevelAgreements
{
    public class MetricConfiguration : EntityTypeConfiguration<Metric>
    {
        public MetricConfiguration()
        {
            HasKey(vis => vis.Id);
            HasRequired(m => m.ServiceLevelAgreement);
            // No inverse is named here, so conventions shape this relationship.
            HasMany(m => m.Conditions);
        }
    }
}
