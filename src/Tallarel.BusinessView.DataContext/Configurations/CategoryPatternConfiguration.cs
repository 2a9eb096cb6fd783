/*
 * Fluent mapping for CategoryPattern: Name is required and a unique index makes inserting a
 * duplicate name fail at the database.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.Pattern;

namespace Tallarel.BusinessView.DataContext.Configurations
{
	public class CategoryPatternConfiguration : EntityTypeConfiguration<CategoryPattern>
	{
		public CategoryPatternConfiguration()
		{
			Property(category => category.Name)
				.IsRequired();
			HasIndex(category => category.Name).IsUnique();
		}
	}
}
