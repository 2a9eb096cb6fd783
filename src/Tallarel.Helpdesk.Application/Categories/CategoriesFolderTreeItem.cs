/*
 * Folder node of the categories tree, holding the domain folder and its mixed folder and category
 * children.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.CategoryFolder;

namespace Tallarel.Helpdesk.Application.Categories
{
    public class CategoriesFolderTreeItem : CategoriesTreeItemBase
    {
        public CategoryFolder CategoryFolder { get; set; }
        /// <summary>
        /// Starts empty so the tree builder can add children without a null check.
        /// </summary>
        public List<CategoriesTreeItemBase> ChildItems { get; set; } = new List<CategoriesTreeItemBase>();
    }
}
