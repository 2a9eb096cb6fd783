/*
 * Declares how category filters of any ICategoryFilter type are turned into a sequence of category
 * tree items.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;

namespace Tallarel.Helpdesk.Application.Categories
{
    public interface ICategoryFoldersTreeService
	{
		IEnumerable<CategoriesTreeItemBase> GetCategoriesTree<T>(ICollection<T> categoryFilters) where T : ICategoryFilter;
	}
}
