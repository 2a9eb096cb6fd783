/*
 * Stores each assignee-group condition's Values as a one-way many-to-many link to user groups,
 * kept in a join table.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;


namespace Tallarel.Helpdesk.DataContext.Configurations.ServiceLevelAgreements
{
    public class AssigneeGroupMetricConditionConfiguration : EntityTypeConfiguration<AssigneeGroupMetricCondition>
    {
        public AssigneeGroupMetricConditionConfiguration()
        {
            this.HasMany(c => c.Values)
                .WithMany()
                .Map(m =>
                {
                    // The right key is the group column and the left key the condition column;
                    // swapping them mislabels both.
                    m.MapRightKey("UserGroups.Id");
                    m.MapLeftKey("MetricConditions.Id");
                    m.ToTable("AssigneeGroupsMetricCondition");
                });
        }
    }
}
