/*
 * Maps CustomBoolField for Entity Framework but leaves DefaultBoolValue out of the table, so it is
 * never written or loaded.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFieldForms
{
	public class CustomBoolFieldConfiguration : EntityTypeConfiguration<CustomBoolField>
	{
		public CustomBoolFieldConfiguration()
		{
			this.Ignore(x => x.DefaultBoolValue);
		}
	}
}
