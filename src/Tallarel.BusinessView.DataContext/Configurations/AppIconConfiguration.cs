/*
 * Entity Framework fluent mapping for ApplicationIcon: the database generates Id as an identity
 * value, IconHash is required, and the content type and content may be null.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.AppIcons;

namespace Tallarel.BusinessView.DataContext.Configurations
{
	public class AppIconConfiguration : EntityTypeConfiguration<ApplicationIcon>
	{
		public AppIconConfiguration()
		{
			Property(icon => icon.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
			Property(icon => icon.IconHash).IsRequired();
			Property(icon => icon.ContentType).IsOptional();
			Property(icon => icon.Content).IsOptional();
			// The unique index makes the database reject a second icon row with the same IconHash,
			// so an insert with a known hash fails.
			HasIndex(icon => icon.IconHash)
				.IsUnique()
				.HasName("IDX_Icon_Hash");
		}
	}
}
