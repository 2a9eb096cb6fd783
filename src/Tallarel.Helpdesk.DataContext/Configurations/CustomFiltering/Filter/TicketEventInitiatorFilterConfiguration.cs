/*
 * Marks a ticket event initiator filter's Initiator user as optional, so its key column allows
 * null and a filter may exist without an initiator.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Filter
{
	public class TicketEventInitiatorFilterConfiguration : EntityTypeConfiguration<TicketEventInitiatorFilter>
	{
		public TicketEventInitiatorFilterConfiguration()
		{
			this.HasOptional<User>(f => f.Initiator);
		}
	}
}
