/*
 * Maps CustomDateTimeField but leaves DefaultDateTimeValue out of the table, so Entity Framework
 * never writes or loads it.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFieldForms
{
	public class CustomDateTimeFieldConfiguration : EntityTypeConfiguration<CustomDateTimeField>
	{
		public CustomDateTimeFieldConfiguration()
		{
			this.Ignore(x => x.DefaultDateTimeValue);
		}
	}
}
