/*
 * Registers TicketStatusViewCondition with no explicit settings, so Entity Framework conventions
 * alone decide how it is mapped.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Views
{
	public class TicketStatusViewConditionConfiguration : EntityTypeConfiguration<TicketStatusViewCondition>
	{
		public TicketStatusViewConditionConfiguration()
		{
		}
	}
}
