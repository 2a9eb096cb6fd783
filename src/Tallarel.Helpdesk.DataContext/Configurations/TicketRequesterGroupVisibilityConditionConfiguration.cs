/*
 * Links requester-group visibility conditions many-to-many to groups. Groups has no inverse
 * navigation, and Entity Framework stores the link in a join table.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;

namespace Tallarel.Helpdesk.DataContext.Configurations;

public class TicketRequesterGroupVisibilityConditionConfiguration : EntityTypeConfiguration<TicketRequesterGroupVisibilityCondition>
{
    public TicketRequesterGroupVisibilityConditionConfiguration()
    {
        HasMany(t => t.Groups).WithMany();
    }
}
