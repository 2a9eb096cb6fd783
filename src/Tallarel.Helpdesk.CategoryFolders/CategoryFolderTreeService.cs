/*
 * Reads and rewrites the helpdesk's folder hierarchy of categories. Get builds nested
 * CategoryFolderTree nodes from the folder and category repositories. It filters categories by
 * mode and by per-user visibility, and prunes folders that hold no leaf. Put takes a flat list of
 * updaters and detaches the named folders and categories. It then checks the folder chains against
 * the configured maximum depth, reattaches each category to its parent folder and rebuilds the
 * folder parent/child links from the checked tree.
 */
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.CategoryFolders.Config;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CategoryFolder;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Vision.Web.PropertyUpdater;
using System;
using System.Collections.Generic;
using System.Linq;
using HdCategoryVisibilityService =
	Tallarel.HelpDesk.Domain.Interface.Categories.ICategoryVisibilityService;

namespace Tallarel.Helpdesk.CategoryFolders
{
	public class CategoryFolderTreeService : ICategoryFolderTreeService
	{
		private readonly ICategoryFolderRepository _categoryFolderRepository;
		private readonly HdCategoryVisibilityService _categoryVisibilityService;
		private readonly ICategoryRepository _categoryRepository;
		/// <summary>
		/// MaxDepth from this config bounds nesting both when reading, where Get stops building
		/// children, and when writing, where Put rejects deeper chains.
		/// </summary>
		private readonly ICategoryFoldersConfig _config;

		public CategoryFolderTreeService(
			ICategoryFolderRepository categoryFolderRepository,
		    HdCategoryVisibilityService categoryVisibilityService,
			ICategoryRepository categoryRepository,
			ICategoryFoldersConfig config)
		{
			_categoryFolderRepository = categoryFolderRepository;
			_categoryVisibilityService = categoryVisibilityService;
			_categoryRepository = categoryRepository;
			_config = config;
		}

		public (List<CategoryFolderTree>, int) Get(CategoryTypeMode categoryTypeMode, int? forEndUserId)
		{

			// Empty folders are kept only for an unfiltered view with no end user and not in
			// anonymous mode; any end-user or anonymous request drops folders without a reachable
			// leaf.
			var trees = GetAllCategoryFoldersTree(defaultOnly: false, addEmptyFolders: !forEndUserId.HasValue && categoryTypeMode != CategoryTypeMode.AnonymousTickets).ToList();

			var totalCount = trees.LeafCount();

			// When anonymous mode finds no leaf at all, the tree is rebuilt from default
			// categories instead, still pruning empty folders and still applying the end-user
			// visibility filter.
			if (categoryTypeMode == CategoryTypeMode.AnonymousTickets && totalCount == 0) {
				trees = GetAllCategoryFoldersTree(defaultOnly: true, addEmptyFolders: false).ToList();
				totalCount = trees.LeafCount();
			}
			return (trees, totalCount);

			// Returns a lazy sequence, so folder children and pruning only run when the caller
			// enumerates it, as Get does with ToList. It reads categoryTypeMode and forEndUserId
			// from Get.
			IEnumerable<CategoryFolderTree> GetAllCategoryFoldersTree(bool defaultOnly, bool addEmptyFolders)
			{
				// Only top-level folders start here; their contents come from GetCategoryFolders
				// starting at depth 1.
				var categoryFolderTrees = _categoryFolderRepository.GetAll().Where(x => x.Parent == null)
					.OrderBy(x => x.Order)
					.ToList().Select(x => new CategoryFolderTree
					{
						Id = x.Id,
						Order = x.Order,
						Default = null,
						Name = x.Name,
						Description = null,
						Children = GetCategoryFolders(x, 1),
						CustomFieldForm = null,
						Leaf = false
					});


				var categories = _categoryRepository.GetAll();

				// Default-only takes precedence over the anonymous filter; the two are never
				// combined.
				if (defaultOnly)
				{
					categories = categories.Where(c => c.Default);
				}
				else if(categoryTypeMode == CategoryTypeMode.AnonymousTickets)
				{
					categories = categories.Where(c => c.AvailableForAnonymousTicket);
				}


				// Only categories with no folder sit at the top level; categories inside folders
				// are picked up by GetCategoryFolders.
				var trees = categories.Where(x => x.CategoryFolder == null)
					.OrderBy(x => x.Order)
					.ToList()
					.Select(x => new CategoryFolderTree
					{
						Id = x.Id,
						Order = x.Order,
						Default = x.Default,
						Name = x.Name,
						Description = x.Description,
						Children = null,
						CustomFieldForm = x.CustomFieldForm,
						Leaf = true
					}).ToList();


				if (forEndUserId.HasValue)
				{
					if (categoryTypeMode == CategoryTypeMode.Articles)
					{
						trees = trees.Where(c => _categoryVisibilityService.IsVisibleForArticles(c.Id, forEndUserId.Value)).ToList();
					}
					else
					{
						trees = trees.Where(c => _categoryVisibilityService.IsVisibleForTickets(c.Id, forEndUserId.Value)).ToList();
					}

				}

				// Folders and root categories are merged and sorted together by Order, so a
				// category can sit between two folders.
				return categoryFolderTrees
					.Concat(trees)
					.OrderBy(x => x.Order)
					.Where(x => addEmptyFolders || x.Leaf || x.HasLeafs());

				List<CategoryFolderTree> GetCategoryFolders(CategoryFolder categoryFolder, int depth)
				{
					// Example with MaxDepth 2: a root folder's contents are built at depth 1, then
					// at depths 2 and 3. At depth 4, Children is left null and deeper levels are
					// cut off.
					if (depth > _config.MaxDepth + 1)
					{
						return null;
					}

					// Deleted categories are skipped here, and the same default or anonymous
					// filter as at the top level applies.
					var folderCategories = categoryFolder.Categories.Where(x => !x.Deleted);

					if (defaultOnly)
					{
						folderCategories = folderCategories.Where(c => c.Default);
					}
					else if (categoryTypeMode == CategoryTypeMode.AnonymousTickets)
					{
						folderCategories = folderCategories.Where(c => c.AvailableForAnonymousTicket);
					}

					var categoryTrees = folderCategories
						.OrderBy(x => x.Order)
						.Select(x => new CategoryFolderTree
						{
							Id = x.Id,
							Order = x.Order,
							Default = x.Default,
							Name = x.Name,
							Description = x.Description,
							Children = null,
							CustomFieldForm = x.CustomFieldForm,
							Leaf = true
						}).ToList();

					if (forEndUserId.HasValue)
					{
						if (categoryTypeMode == CategoryTypeMode.Articles)
						{
							categoryTrees = categoryTrees.Where(c => _categoryVisibilityService.IsVisibleForArticles(c.Id, forEndUserId.Value)).ToList();
						}
						else
						{
							categoryTrees = categoryTrees.Where(c => _categoryVisibilityService.IsVisibleForTickets(c.Id, forEndUserId.Value)).ToList();
						}
					}

					// Subfolders recurse one level deeper before being merged with this folder's
					// categories by Order and pruned the same way as the top level.
					return categoryFolder.CategoryFolders
						.Where(x => !x.Deleted)
						.OrderBy(x => x.Order)
						.Select(x => new CategoryFolderTree
						{
							Id = x.Id,
							Order = x.Order,
							Default = null,
							Name = x.Name,
							Description = null,
							Children = GetCategoryFolders(x, depth + 1),
							CustomFieldForm = null,
							Leaf = false
						}).ToList()
						.Concat(categoryTrees)
						.OrderBy(x => x.Order)
						.Where(x => addEmptyFolders || x.Leaf || x.HasLeafs())
						.ToList();
				}
			}
		}

		/// <summary>
		/// Returns a flat list ordered by Id rather than a tree; with an end user, only categories
		/// visible to them for tickets remain.
		/// </summary>
		public List<Category> GetAnonymousCategories(int? forEndUserId)
		{
			var categories = _categoryRepository.GetAll().Where(c => c.AvailableForAnonymousTicket)
				.OrderBy(c => c.Id).ToList();

			if (forEndUserId.HasValue)
			{
				categories = categories.Where(x => _categoryVisibilityService.IsVisibleForTickets(x.Id, forEndUserId.Value)).ToList();
			}
			return categories;
		}




		public void Put(List<CategoryFolderTreeUpdater> categoryFolderTreeUpdater)
		{
			// Updater entries are split by Type, and each entry's Id is looked up only in the
			// repository matching its type.
			var categoryUpdater = categoryFolderTreeUpdater.Where(x => x.Type == CategoryFolderTreeType.Category)
				.ToList();
			var categoryUpdaterIds = categoryUpdater.Select(x => x.Id).ToList();

			var allCategories = _categoryRepository.GetAll()
				.Where(x => categoryUpdaterIds.Contains(x.Id)).ToList();



			var folderUpdater = categoryFolderTreeUpdater.Where(x => x.Type == CategoryFolderTreeType.Folder).ToList();
			var folderUpdaterIds = folderUpdater.Select(x => x.Id).ToList();

			var allCategoryFolders = _categoryFolderRepository.GetAll()
				.Where(x => folderUpdaterIds.Contains(x.Id))
				.ToList();



			// Detaching every named folder and category first means links left out of the request
			// do not survive. UpdateTree also relies on the emptied CategoryFolders list so that
			// children are not added twice.
			foreach (var categoryFolder in allCategoryFolders)
			{
				categoryFolder.Parent = null;
				categoryFolder.CategoryFolders = new List<CategoryFolder>();
			}

			foreach (var category in allCategories)
			{
				category.CategoryFolder = null;
			}


			// GetTree validates folder depths and parents and throws on a bad structure.
			var treeStructure = GetTree(folderUpdater);

			// Categories are reattached before folders are relinked, and both steps use only the
			// entities loaded above.
			UpdateCategories(allCategories, allCategoryFolders, categoryUpdater);
			UpdateTreeStructure(allCategoryFolders, treeStructure);
			
		}


		private CategoryFolderTree GenerateTree(CategoryFolderTreeUpdater categoryFolderTreeUpdater,
			List<CategoryFolderTreeUpdater> folderTreeUpdater, int depth)
		{
			// Depth counts from 0 at a root, so a tree may hold MaxDepth + 1 folder levels before
			// this throws.
			if (depth > _config.MaxDepth)
			{
				throw new ArgumentException<CategoryFolderTree>("Tree has invalid structure",
					ExceptionType.Undefined);
			}

			var categoryFolderTree = new CategoryFolderTree
			{
				Order = categoryFolderTreeUpdater.Order,
				Id = categoryFolderTreeUpdater.Id,
				Children = new List<CategoryFolderTree>()
			};

			// Children are found by matching ParentId, so child order follows the updater list
			// rather than Order.
			foreach (var child in folderTreeUpdater.Where(x => x.ParentId == categoryFolderTreeUpdater.Id))
			{
				categoryFolderTree.Children.Add(
					GenerateTree(child, folderTreeUpdater, depth + 1)
				);
			}

			return categoryFolderTree;
		}

		private List<CategoryFolderTree> GetTree(List<CategoryFolderTreeUpdater> categoryFolderTreeUpdater)
		{
			ValidateDepthBefore(categoryFolderTreeUpdater);
			var result = new List<CategoryFolderTree>();
			// Only entries with no ParentId start a tree; every other entry is reached through its
			// parent.
			foreach (var rootFolderUpdater in categoryFolderTreeUpdater.Where(x => x.ParentId == null))
			{
				result.Add(
					GenerateTree(rootFolderUpdater, categoryFolderTreeUpdater, 0));
			}
			return result;
		}


		/// <summary>
		/// Sets each category's Order and, when ParentId is given, its folder. Single throws if the
		/// category was not loaded or if the parent Id is not among the folder updaters, so a
		/// category's parent must be sent in the same request. Categories with no ParentId stay at
		/// the top level because Put cleared their folder.
		/// </summary>
		private void UpdateCategories(List<Category> allCategories, List<CategoryFolder> allCategoryFolders,
			List<CategoryFolderTreeUpdater> updatedCategories)
		{
			foreach (var categoryFolderTreeUpdater in updatedCategories)
			{
				var category = allCategories
					.Single(x => x.Id == categoryFolderTreeUpdater.Id);

				category.Order = categoryFolderTreeUpdater.Order;

				if (categoryFolderTreeUpdater.ParentId != null)
				{
					category.CategoryFolder = allCategoryFolders
						.Single(x => x.Id == categoryFolderTreeUpdater.ParentId.Value);
				}
			}
		}

		/// <summary>
		/// Relinks both sides of each parent/child pair and recurses. Every folder in the tree must
		/// be in allCategoryFolders, or Single throws.
		/// </summary>
		private void UpdateTree(CategoryFolderTree categoryFolderTree, List<CategoryFolder> allCategoryFolders)
		{
			var categoryFolder = allCategoryFolders.Single(x => x.Id == categoryFolderTree.Id);
			categoryFolder.Order = categoryFolderTree.Order;


			foreach (var folderTree in categoryFolderTree.Children)
			{
				var child = allCategoryFolders.Single(x => x.Id == folderTree.Id);
				categoryFolder.CategoryFolders.Add(child);
				child.Parent = categoryFolder;
				UpdateTree(folderTree, allCategoryFolders);
			}
		}

		private void UpdateTreeStructure(List<CategoryFolder> allCategoryFolders,
			List<CategoryFolderTree> treeStructure)
		{
			foreach (var categoryFolderTree in treeStructure)
			{
				UpdateTree(categoryFolderTree, allCategoryFolders);
			}
		}

		private void ValidateDepth(CategoryFolderTreeUpdater categoryFolderTreeUpdater,
			List<CategoryFolderTreeUpdater> folderTreeUpdater, int depth)
		{
			// The budget starts at MaxDepth and drops by one per ancestor. Example with MaxDepth
			// 2: a folder with three ancestors reaches -1 and is rejected. A ParentId cycle keeps
			// walking until the budget runs out, so cycles are rejected too.
			if (depth > _config.MaxDepth || depth < 0)
			{
				throw new ArgumentException<CategoryFolderTree>("Tree has invalid structure",
					ExceptionType.Undefined);
			}


			if (categoryFolderTreeUpdater.ParentId == null)
			{
				return;
			}

			// The parent must appear exactly once in the given list; a missing or duplicated
			// parent Id makes Single throw.
			var parentUpdater = folderTreeUpdater.Single(x => x.Id == categoryFolderTreeUpdater.ParentId.Value);
			if (parentUpdater.Type == CategoryFolderTreeType.Category)
			{
				throw new ArgumentException<CategoryFolderTree>("Tree has invalid structure. Parent cannot be a category",
					ExceptionType.Undefined);
			}
			
			ValidateDepth(parentUpdater, folderTreeUpdater, depth-1);

		}

		private void ValidateDepthBefore(List<CategoryFolderTreeUpdater> categoryFolderTreeUpdater)
		{
			// Each entry is walked up its own chain independently, so the work grows with chain
			// length for every entry.
			foreach (var folderUpdater in categoryFolderTreeUpdater)
			{
				ValidateDepth(folderUpdater, categoryFolderTreeUpdater, _config.MaxDepth);
			}
		}
	}
}
