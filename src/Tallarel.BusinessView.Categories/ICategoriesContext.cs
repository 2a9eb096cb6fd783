/*
 * Exposes the Categories set that CategoryRepository reads, adds to and removes from.
 */
using System.Data.Entity;
using Tallarel.BusinessView.DomainModel.Categories;

namespace Tallarel.BusinessView.Categories
{
	public interface ICategoriesContext
	{
		DbSet<Category> Categories { get; set; }
	}
}
