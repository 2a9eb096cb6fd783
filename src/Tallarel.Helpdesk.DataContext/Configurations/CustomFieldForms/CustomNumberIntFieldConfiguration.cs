/*
 * Maps CustomNumberIntField but leaves DefaultIntValue out of the table, so Entity Framework never
 * writes or loads it.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFieldForms
{
	public class CustomNumberIntFieldConfiguration : EntityTypeConfiguration<CustomNumberIntField>
	{
		public CustomNumberIntFieldConfiguration()
		{
			this.Ignore(x => x.DefaultIntValue);
		}
	}
}
