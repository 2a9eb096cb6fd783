/*
 * Gives each ticket priority filter a required Priority. Deleting that priority cascades and
 * deletes the filters referring to it. Priorities get no navigation back.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Filter
{
	public class TicketPriorityFilterConfiguration : EntityTypeConfiguration<TicketPriorityFilter>
	{
		public TicketPriorityFilterConfiguration()
		{
			this.HasRequired<Priority>(f => f.Priority).WithMany().WillCascadeOnDelete();
		}
	}
}
