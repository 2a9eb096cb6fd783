/*
 * Maps CustomSelectField but keeps SelectionItemsList and DefaultIntValue off the table, so Entity
 * Framework neither stores nor loads either value.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFieldForms
{
	public class CustomSelectFieldConfiguration : EntityTypeConfiguration<CustomSelectField>
	{
		public CustomSelectFieldConfiguration()
		{
			this.Ignore(x => x.SelectionItemsList);
			this.Ignore(x => x.DefaultIntValue);
		}
	}
}
