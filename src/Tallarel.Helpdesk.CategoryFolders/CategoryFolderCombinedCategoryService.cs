/*
 * Works out the next free display order under a folder, or at root level when no folder is given,
 * as the sum of the category repository's and the folder repository's GetMaxOrder results for that
 * same folder. The folder side counts the folders whose parent is that folder.
 */
namespace Tallarel.Helpdesk.CategoryFolders
{
	public class CategoryFolderCombinedCategoryService : ICategoryFolderCombinedCategoryService
	{
		private readonly ICategoryFolderRepository _categoryFolderRepository;
		private readonly Categories.ICategoryRepository _categoryRepository;


		public CategoryFolderCombinedCategoryService( ICategoryFolderRepository categoryFolderRepository,
		                                              Categories.ICategoryRepository categoryRepository )
		{
			_categoryFolderRepository = categoryFolderRepository;
			_categoryRepository = categoryRepository;
		}


		public int GetMaxOrderFree( DomainModel.CategoryFolder.CategoryFolder categoryFolder = null )
		{
			// Example: 3 from the category side and 2 child folders give 5, which callers then
			// assign as the new item's Order.
			var categoryMax = _categoryRepository.GetMaxOrder( categoryFolder );
			var categoryFolderMax = _categoryFolderRepository.GetMaxOrder( categoryFolder );

			return categoryMax + categoryFolderMax;
		}
	}
}
