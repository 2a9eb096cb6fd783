/*
 * Maps custom field forms with an Id key, categories, a required name of up to 100 characters, two
 * required flags and optimistic concurrency.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFieldForms;

public class CustomFieldFormConfiguration : EntityTypeConfiguration<DomainModel.CustomFieldForms.CustomFieldForm>
{
	public CustomFieldFormConfiguration()
	{
		HasKey(x => x.Id);

		_ = HasMany(x => x.Categories);

		Property(x => x.Name)
			.IsRequired()
			.HasMaxLength(100);

		Property(x => x.DescriptionHidden)
			.IsRequired();

		Property(x => x.ShowRelatedAssets)
			.IsRequired();

		// RowVersion reads the PostgreSQL xmin system column as text; the database computes it,
		// and EF checks it on update, so a stale value makes the save fail with a concurrency
		// exception.
		Property(p => p.RowVersion)
			.HasColumnName("xmin")
			.HasColumnType("text")
			.IsConcurrencyToken()
			.HasDatabaseGeneratedOption(DatabaseGeneratedOption.Computed);

		// LegacyCustomFields is stored in the required CustomFields column.
		Property(ticket => ticket.LegacyCustomFields)
			.HasColumnName("CustomFields")
			.IsRequired();
	}
}
