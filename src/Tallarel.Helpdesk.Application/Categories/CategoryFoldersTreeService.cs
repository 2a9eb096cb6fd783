/*
 * Builds the categories tree from all category folders and a given set of category filters. Root
 * folders and filters without a folder form the top level. A queue then walks the folders level by
 * level, attaching each folder's subfolders and the filters whose category lives in it. A final
 * pass drops folders that have no category anywhere beneath them.
 */
using Tallarel.Helpdesk.CategoryFolders;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CategoryFolder;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Tallarel.Helpdesk.Application.Categories
{
    public class CategoryFoldersTreeService : ICategoryFoldersTreeService
    {
        private readonly ICategoryFolderService _categoriesFolderService;

        public CategoryFoldersTreeService(ICategoryFolderService categoriesFolderService)
        {
            _categoriesFolderService = categoriesFolderService;
        }

        /// <summary>
        /// Filters whose folder is never reached from a root do not appear. Each dequeued folder
        /// rescans all folders and all filters. Nodes keep their Order value but are not sorted
        /// here.
        /// </summary>
        public IEnumerable<CategoriesTreeItemBase> GetCategoriesTree<T>(ICollection<T> categoryFilters) where T : ICategoryFilter
        {
            var tree = new List<CategoriesTreeItemBase>();

            // Parents are loaded eagerly so the Parent checks below can compare against the loaded
            // folder objects.
            var folders = _categoriesFolderService.GetAll().Include(f => f.Parent).Include(f => f.Categories).ToList();

            var currentLevelFolders = new Queue<CategoryFolderContainer>();
            foreach (var folder in folders.Where(f => f.Parent == null).ToList())
            {
                var currentLayerFolderTreeItem = new CategoriesFolderTreeItem
                {
                    Id = folder.Id,
                    CategoryFolder = folder,
                    Value = folder.Name,
                    Order = folder.Order
                };

                tree.Add(currentLayerFolderTreeItem);
                currentLevelFolders.Enqueue(new CategoryFolderContainer(folder, currentLayerFolderTreeItem));
            }

            // Filters with no category, or whose category sits in no folder, hang off the root; a
            // missing category shows as Unspecified with order -1.
            tree.AddRange(categoryFilters.Where(f => f.Category == null || f.Category.CategoryFolder == null).Select(filter => new CategoryTreeItem
            {
                Id = filter.Id,
                Filter = filter,
                Value = filter.Category?.Name ?? "Unspecified",
                Order = filter.Category?.Order ?? -1
            }));

            while (currentLevelFolders.Count > 0)
            {
                var parent = currentLevelFolders.Dequeue();
                // Children are matched by reference to the dequeued folder object, not by Id as in
                // the filter match below.
                foreach (var folder in folders.Where(f => f.Parent == parent.CategoryFolder).ToList())
                {
                    var currentLayerFolderTreeItem = new CategoriesFolderTreeItem
                    {
                        Id = folder.Id,
                        CategoryFolder = folder,
                        Value = folder.Name,
                        Order = folder.Order
                    };

                    parent.CategoryFolderTreeItem.ChildItems.Add(currentLayerFolderTreeItem);
                    currentLevelFolders.Enqueue(new CategoryFolderContainer(folder, currentLayerFolderTreeItem));
                }

                // In each children list, these filters come after the subfolders.
                parent.CategoryFolderTreeItem.ChildItems.AddRange(categoryFilters.Where(filter => filter.Category != null && filter.Category.CategoryFolder != null && filter.Category.CategoryFolder.Id == parent.CategoryFolder.Id).Select(filter => new CategoryTreeItem
                {
                    Id = filter.Id,
                    Filter = filter,
                    Value = filter.Category.Name,
                    Order = filter.Category.Order
                }));
            }
            // Example: root A holds subfolder B with no filters, plus one filter X. B is dropped,
            // and A is kept with only X. A root whose subfolders are all empty is dropped
            // entirely.
            return tree.Where(IsLeafOrHasLeafs).Select(FilterEmptyTrees).ToList();
        }

        /// <summary>
        /// Returns new folder nodes with pruned children and leaves the built tree unchanged;
        /// category nodes are returned as they are.
        /// </summary>
        private CategoriesTreeItemBase FilterEmptyTrees(CategoriesTreeItemBase item)
        {
            if (item is CategoriesFolderTreeItem categoriesFolderTreeItem)
            {
                return new CategoriesFolderTreeItem()
                {
                    Id = categoriesFolderTreeItem.Id,
                    CategoryFolder = categoriesFolderTreeItem.CategoryFolder,
                    Order = categoriesFolderTreeItem.Order,
                    Value = categoriesFolderTreeItem.Value,
                    ChildItems = categoriesFolderTreeItem.ChildItems.Where(IsLeafOrHasLeafs).Select(FilterEmptyTrees).ToList()
                };
            }
            return item;
        }

        /// <summary>
        /// True for any category node, and for a folder with at least one category node at any
        /// depth; Any stops at the first match.
        /// </summary>
        private bool IsLeafOrHasLeafs(CategoriesTreeItemBase item)
        {
            if (item is CategoryTreeItem)
            {
                return true;
            }

            if (item is CategoriesFolderTreeItem categoryFolderItem)
            {
                return categoryFolderItem.ChildItems.Any(IsLeafOrHasLeafs);
            }

            return false;
        }

        private class CategoryFolderContainer
        {
            public CategoryFolderContainer(CategoryFolder categoryFolder, CategoriesFolderTreeItem categoryFolderTreeItem)
            {
                CategoryFolder = categoryFolder;
                CategoryFolderTreeItem = categoryFolderTreeItem;
            }

            public CategoryFolder CategoryFolder { get; private set; }
            public CategoriesFolderTreeItem CategoryFolderTreeItem { get; private set; }
        }
    }
}
