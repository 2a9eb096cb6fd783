/*
 * Keeps FilterType off the Filter table, so Entity Framework neither stores nor reads it.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Filter
{
	/// <summary>
	/// The full type name is required here because, inside this namespace, the bare name Filter
	/// resolves to the namespace itself.
	/// </summary>
	public class FilterConfiguration : EntityTypeConfiguration<Tallarel.Helpdesk.DomainModel.CustomFiltering.Filter>
	{
		public FilterConfiguration()
		{
			this.Ignore(f => f.FilterType);
		}
	}
}
