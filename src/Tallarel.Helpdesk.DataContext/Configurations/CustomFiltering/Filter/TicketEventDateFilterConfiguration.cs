/*
 * Configures TicketEventDateFilter so that its DateFilterType is mapped as a NOT NULL column and
 * cannot be saved empty; every other property follows the default conventions.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Filter
{
    public class TicketEventDateFilterConfiguration : EntityTypeConfiguration<TicketEventDateFilter>
    {
        public TicketEventDateFilterConfiguration()
        {
            Property(f => f.DateFilterType).IsRequired();
        }
    }
}
