/*
 * Coordinates folder creation, renaming, moving and deletion on top of the folder repository,
 * using the combined service to pick free Order values. Moves check for cycles and depth limits
 * before changing the parent. Deletion first reparents the folder's live child folders and
 * categories to its own parent, then soft-deletes it.
 */
using System;
using System.Linq;

namespace Tallarel.Helpdesk.CategoryFolders
{
	public class CategoryFolderService : ICategoryFolderService
	{
		private readonly ICategoryFolderCombinedCategoryService _categoryFolderCombinedCategoryService;
		private readonly ICategoryFolderRepository _categoryFolderRepository;


		public CategoryFolderService( ICategoryFolderRepository categoryFolderRepository, ICategoryFolderCombinedCategoryService categoryFolderCombinedCategoryService )
		{
			_categoryFolderRepository = categoryFolderRepository;
			_categoryFolderCombinedCategoryService = categoryFolderCombinedCategoryService;
		}


		public void Add( DomainModel.CategoryFolder.CategoryFolder categoryFolder )
		{
			// The order always comes from the root level, whatever parent the new folder carries.
			categoryFolder.Order = _categoryFolderCombinedCategoryService.GetMaxOrderFree();

			_categoryFolderRepository.Add( categoryFolder );
		}

		public void Delete( Guid guidId )
		{
			var categoryFolder = _categoryFolderRepository.Get( guidId );

			// Must run before the soft delete, while the folder and its children are still loaded
			// as live.
			MoveChildrenToParent( categoryFolder );

			_categoryFolderRepository.Delete( guidId );
		}

		public DomainModel.CategoryFolder.CategoryFolder Get( Guid id )
		{
			return _categoryFolderRepository.Get( id );
		}

		public IQueryable<DomainModel.CategoryFolder.CategoryFolder> GetAll()
		{
			return _categoryFolderRepository.GetAll();
		}

		public void Update( CategoryFolderUpdater categoryFolderUpdater )
		{
			var categoryFolder = _categoryFolderRepository.Get( categoryFolderUpdater.Id );
			if ( categoryFolderUpdater.Name.NeedsUpdate )
			{
				Core.Domain.Require.NotEmpty( categoryFolderUpdater.Name.NewValue?.Trim(), () => new nVision.Web.Exceptions.ArgumentNullException<DomainModel.CategoryFolder.CategoryFolder>( "category folder name is null or empty" ) );

				categoryFolder.Name = categoryFolderUpdater.Name.NewValue;
			}

			// Parent is left alone only when it is not flagged and has no new value; a flagged
			// null moves the folder to root.
			if ( categoryFolderUpdater.ParentId.NeedsUpdate == false && categoryFolderUpdater.ParentId.NewValue == null )
			{
				return;
			}

			if ( categoryFolderUpdater.ParentId.NewValue != null )
			{
				var newParent = _categoryFolderRepository.Get( categoryFolderUpdater.ParentId.NewValue.Value );

				// Walks from the new parent up to the root; meeting the folder itself means the
				// move would create a cycle.
				for ( var ancestor = newParent; ancestor != null; ancestor = ancestor.Parent )
				{
					if ( ancestor.Id == categoryFolder.Id )
					{
						throw new nVision.Web.Exceptions.ArgumentException<DomainModel.CategoryFolder.CategoryFolder>( "category folder cannot be moved under itself or one of its descendants" );
					}
				}

				_categoryFolderRepository.ValidateDepth( newParent );

				var depth = 0;
				// Depth here is the new parent's ancestor count, used as the base for checking
				// every level of the moved subtree.
				_categoryFolderRepository.GetCurrentDepth( newParent, ref depth );

				_categoryFolderRepository.ValidateDepthForChildren( categoryFolder, depth, 0 );

				categoryFolder.Parent = newParent;
				categoryFolder.Order = _categoryFolderCombinedCategoryService.GetMaxOrderFree( newParent );
			}
			else
			{
				categoryFolder.Order = _categoryFolderCombinedCategoryService.GetMaxOrderFree();
				categoryFolder.Parent = null;
			}
		}

		private void MoveChildrenToParent( DomainModel.CategoryFolder.CategoryFolder categoryFolder )
		{
			// Only non-deleted children and categories are moved; deleted ones stay attached to
			// the removed folder.
			var children = categoryFolder.CategoryFolders.Where( x => x.Deleted == false ).ToList();
			var categories = categoryFolder.Categories.Where( x => x.Deleted == false ).ToList();

			// Merging by Order keeps the folders and categories interleaved in their old sequence
			// once they are renumbered.
			var final = children.Select( x => new { x.Id, x.Order } )
			                    .Union( categories.Select( x => new { x.Id, x.Order } ) )
			                    .OrderBy( x => x.Order );

			// Example: child folder A at order 0 and category B at 1, with a free order of 5 at
			// the parent level, become 5 and 6.
			var order = _categoryFolderCombinedCategoryService.GetMaxOrderFree( categoryFolder.Parent );

			foreach ( var item in final )
			{
				var ch = children.SingleOrDefault( x => x.Id == item.Id );
				if ( ch != null )
				{
					ch.Parent = categoryFolder.Parent;
					ch.Order = order;
				}

				var ca = categories.SingleOrDefault( x => x.Id == item.Id );
				if ( ca != null )
				{
					ca.CategoryFolder = categoryFolder.Parent;
					ca.Order = order;
				}

				order++;
			}
		}
	}
}
