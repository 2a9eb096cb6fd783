/*
 * Gives each ticket assignee filter a required Assignee user with a non-nullable key. Deleting
 * that user cascades and deletes the filters that point to it. Users get no navigation back to
 * filters.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Filter
{
	public class TicketAssigneeFilterConfiguration : EntityTypeConfiguration<TicketAssigneeFilter>
	{
		public TicketAssigneeFilterConfiguration()
		{
			this.HasRequired<User>(f => f.Assignee).WithMany().WillCascadeOnDelete();
		}
	}
}
