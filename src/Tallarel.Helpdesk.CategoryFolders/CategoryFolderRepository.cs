/*
 * Loads, adds and soft-deletes category folders through the categories context, and checks folder
 * tree depth against the configured MaxDepth. Reads return only non-deleted folders, with their
 * parent, categories and child folders included. Depth rules come in two halves: ValidateDepth
 * walks up from a prospective parent to the root, and ValidateDepthForChildren walks down through
 * the subtree being moved. Nothing here saves changes.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.CategoryFolders.Config;
using Tallarel.Helpdesk.DomainModel.CategoryFolder;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.CategoryFolders
{
	public class CategoryFolderRepository : ICategoryFolderRepository
	{
		private readonly ICategoriesContext _categoriesContext;
		private readonly ICategoryFoldersConfig _config;


		public CategoryFolderRepository( ICategoriesContext categoriesContext, ICategoryFoldersConfig config )
		{
			_categoriesContext = categoriesContext;
			_config = config;
		}


		public void Add( CategoryFolder newEntity )
		{
			// A name that is null, empty or only whitespace is rejected before the folder reaches
			// the context.
			Require.NotEmpty( newEntity.Name?.Trim(), () => new ArgumentNullException<CategoryFolder>( "category folder name is null or empty" ) );

			_categoriesContext.CategoryFolders.Add( newEntity );
		}

		public void Delete( Guid pkey )
		{
			// Soft delete: the row stays and only the flag is set, and because it goes through
			// Get, a missing or already deleted folder throws.
			Get( pkey ).Deleted = true;
		}

		public CategoryFolder Get( Guid pkey )
		{
			// Loads parent, categories and child folders eagerly, so callers can walk them after
			// this returns.
			var db = _categoriesContext.CategoryFolders.Include( x => x.Categories ).Include( x => x.Parent ).Include( x => x.CategoryFolders )
			                           .SingleOrDefault( x => x.Id == pkey );

			if ( db is null )
			{
				throw new NotFoundException<CategoryFolder>( "category folder was not found" );
			}

			if ( db.Deleted )
			{
				throw new NotFoundException<CategoryFolder>( "category folder is deleted" );
			}

			return db;
		}

		public IQueryable<CategoryFolder> GetAll()
		{
			return _categoriesContext.CategoryFolders.Where( x => x.Deleted == false ).Include( x => x.Parent ).Include( x => x.Categories )
			                         .Include( x => x.CategoryFolders );
		}

		/// <summary>
		/// Adds one to depth per ancestor, so a root folder leaves it unchanged and a grandchild of
		/// a root adds 2.
		/// </summary>
		public void GetCurrentDepth( CategoryFolder categoryFolder, ref int depth )
		{
			if ( categoryFolder.Parent is null )
			{
				return;
			}

			depth += 1;

			GetCurrentDepth( categoryFolder.Parent, ref depth );
		}

		/// <summary>
		/// Counts child folders of the given folder, or root folders when null; deleted rows are
		/// not filtered out here.
		/// </summary>
		public int GetMaxOrder( CategoryFolder categoryFolder = null )
		{
			if ( categoryFolder is null )
			{
				return _categoriesContext.CategoryFolders.Count( x => x.Parent == null );
			}

			return _categoriesContext.CategoryFolders.Count( x => x.Parent.Id == categoryFolder.Id );
		}

		public void ValidateDepth( CategoryFolder parentCategoryFolder )
		{
			ValidateDepth( parentCategoryFolder, _config.MaxDepth );
		}

		public void ValidateDepthForChildren( CategoryFolder parent, int parentDepth, int depth )
		{
			// Example with MaxDepth 3 and parentDepth 1: the moved folder at depth 0 gives 1, its
			// child 2, and a grandchild 3, which throws.
			if ( depth + parentDepth >= _config.MaxDepth )
			{
				throw new ArgumentException<CategoryFolderTree>( "Invalid" );
			}

			foreach ( var categoryFolder in parent.CategoryFolders )
			{
				ValidateDepthForChildren( categoryFolder, parentDepth, depth + 1 );
			}
		}

		private void ValidateDepth( CategoryFolder categoryFolder, int depth )
		{
			// With MaxDepth 3, a chain of three folders up to the root passes, while a fourth
			// level reaches 0 here and throws; a MaxDepth of 0 or less always throws.
			if ( depth <= 0 )
			{
				throw new ArgumentException<CategoryFolderTree>( "Invalid" );
			}

			var parent = categoryFolder.Parent;
			if ( parent is null )
			{
				return;
			}

			depth -= 1;

			ValidateDepth( parent, depth );
		}
	}
}
