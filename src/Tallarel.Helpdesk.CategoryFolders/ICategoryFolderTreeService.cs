/*
 * Declares how the folder tree is read for a category type mode together with its revision number,
 * how anonymous categories are read, and how the tree is repositioned in bulk.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CategoryFolder;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.CategoryFolders;

public interface ICategoryFolderTreeService
{
    (List<CategoryFolderTree> Tree, int RevisionNumber) Get(CategoryTypeMode categoryTypeMode, int? forEndUserId);
    List<Category> GetAnonymousCategories(int? forEndUserId);

    void Put(List<CategoryFolderTreeUpdater> categoryFolderTreeUpdater);
}
