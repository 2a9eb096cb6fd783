/*
 * Maps CustomDateField but leaves DefaultDateValue out of the table, so Entity Framework never
 * writes or loads it.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFieldForms
{
	public class CustomDateFieldConfiguration : EntityTypeConfiguration<CustomDateField>
	{
		public CustomDateFieldConfiguration()
		{
			this.Ignore(x => x.DefaultDateValue);
		}
	}
}
