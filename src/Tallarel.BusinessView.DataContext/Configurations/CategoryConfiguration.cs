/*
 * Fluent mapping for Category: a required Name that must be unique, and one-to-many links to
 * applications and websites.
 */
using Tallarel.BusinessView.DomainModel.Categories;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.BusinessView.DataContext.Configurations
{
	public class CategoryConfiguration : EntityTypeConfiguration<Category>
	{
		public CategoryConfiguration()
		{
			Property(category => category.Name)
				.IsRequired();
			// WithOptional lets an application or website exist without any category, so its
			// foreign key column may hold null.
			HasMany(category => category.Applications)
				.WithOptional(application => application.Category);
			HasMany(category => category.Websites)
				.WithOptional(website => website.Category);
			HasIndex(category => category.Name).IsUnique();
		}
	}
}
