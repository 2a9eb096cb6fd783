/*
 * Declares GetMaxOrderFree, which takes an optional folder that defaults to null.
 */
using Tallarel.Helpdesk.DomainModel.CategoryFolder;

namespace Tallarel.Helpdesk.CategoryFolders;

public interface ICategoryFolderCombinedCategoryService
{
    int GetMaxOrderFree(CategoryFolder categoryFolder = null);
}
