/*
 * Leaf node of the categories tree, carrying the filter it was built from.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;

namespace Tallarel.Helpdesk.Application.Categories
{
    public class CategoryTreeItem : CategoriesTreeItemBase
    {
        public IFilter Filter { get; set; }
    }
}
