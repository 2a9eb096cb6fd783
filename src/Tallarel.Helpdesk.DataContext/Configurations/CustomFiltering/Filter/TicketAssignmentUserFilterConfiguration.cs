/*
 * Registers TicketAssignmentEnabledUserFilter with the model but adds no rules of its own, so its
 * table, columns and keys follow Entity Framework's default conventions.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketAssignments;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Filter
{
    public class TicketAssignmentUserFilterConfiguration : EntityTypeConfiguration<TicketAssignmentEnabledUserFilter>
    {
        public TicketAssignmentUserFilterConfiguration()
        {
        }
    }
}
