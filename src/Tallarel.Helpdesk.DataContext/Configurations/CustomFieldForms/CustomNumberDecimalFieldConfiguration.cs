/*
 * Maps CustomNumberDecimalField but leaves DefaultDecimalValue out of the table, so Entity
 * Framework never writes or loads it.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFieldForms
{
	public class CustomNumberDecimalFieldConfiguration : EntityTypeConfiguration<CustomNumberDecimalField>
	{
		public CustomNumberDecimalFieldConfiguration()
		{
			this.Ignore(x => x.DefaultDecimalValue);
		}
	}
}
