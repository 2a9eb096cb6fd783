/*
 * Makes EventType a required column for ticket event filters, so the column is non-nullable and a
 * null value is rejected on save.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Filter
{
	public class TicketEventTheEventFilterConfiguration : EntityTypeConfiguration<TicketEventTheEventFilter>
	{
		public TicketEventTheEventFilterConfiguration()
		{
			this.Property(f => f.EventType).IsRequired();
		}
	}
}
