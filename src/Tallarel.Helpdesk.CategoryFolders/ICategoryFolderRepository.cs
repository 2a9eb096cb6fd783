/*
 * Combines adding, removing and reading category folders keyed by Guid with operations for
 * ordering and depth validation.
 */
using Tallarel.Helpdesk.DomainModel.CategoryFolder;
using Tallarel.nVision.Web.DomainCore.Repository;
using System;

namespace Tallarel.Helpdesk.CategoryFolders;

public interface ICategoryFolderRepository : IAddingRepository<Guid, CategoryFolder>, IRemovingRepository<Guid>, IReadingAllRepository<Guid, CategoryFolder>, IReadingRepository<Guid, CategoryFolder>
{
    int GetMaxOrder(CategoryFolder categoryFolder = null);
    /// <summary>
    /// Depth is passed by ref, so the caller supplies the starting count and reads the result back
    /// from the same variable.
    /// </summary>
    void GetCurrentDepth(CategoryFolder categoryFolder, ref int depth);
    void ValidateDepth(CategoryFolder parentCategoryFolder);
    void ValidateDepthForChildren(CategoryFolder categoryFolder, int parentDepth, int depth);
}
