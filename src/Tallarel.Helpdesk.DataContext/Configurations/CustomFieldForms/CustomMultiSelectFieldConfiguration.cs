/*
 * Maps CustomMultiSelectField but keeps SelectionItemsList and DefaultIndexes off the table, so
 * Entity Framework neither stores nor fills them on load.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFieldForms
{
	public class CustomMultiSelectFieldConfiguration : EntityTypeConfiguration<CustomMultiSelectField>
	{
		public CustomMultiSelectFieldConfiguration()
		{
			this.Ignore(x => x.SelectionItemsList);
			this.Ignore(x => x.DefaultIndexes);
		}
	}
}
