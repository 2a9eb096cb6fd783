/*
 * Sets how CustomField rows are stored. Id is the key, and name, type, visibility and both dates
 * are required columns. The creating and last-updating users are optional links. Name is indexed,
 * and a row version guards against concurrent edits.
 */
using System;
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFieldForms
{
	public class CustomFieldConfiguration : EntityTypeConfiguration<CustomField>
	{
		public CustomFieldConfiguration()
		{
			this.HasKey(x => x.Id);
			// Cascade is off for both user links, so deleting a user never deletes the custom
			// fields that point to it.
			this.HasOptional(customFieldFormItem => customFieldFormItem.CreatorUser).WithMany().WillCascadeOnDelete(false);
			this.HasOptional(customFieldFormItem => customFieldFormItem.LastUpdateUser).WithMany().WillCascadeOnDelete(false);
			this.Property(x => x.Name).IsRequired();
			this.Property(x => x.Type).IsRequired();
			this.Property(x => x.Visibility).IsRequired();

			this.Property(x => x.CreationDate).IsRequired();
			this.Property(x => x.LastUpdateDate).IsRequired();
			// RowVersion comes from the database-computed xmin column and is never written by EF;
			// an update whose stored xmin no longer matches the loaded one throws a concurrency
			// exception.
			this.Property(p => p.RowVersion).HasColumnName("xmin").HasColumnType("text").IsConcurrencyToken().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Computed);

			// A plain, non-unique index, so duplicate names are still accepted.
			this.HasIndex(x => x.Name);
		}
	}
}
