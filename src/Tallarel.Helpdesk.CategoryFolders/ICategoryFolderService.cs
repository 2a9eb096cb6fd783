/*
 * Declares create, read, update and delete access to category folders, with updates passed as a
 * CategoryFolderUpdater.
 */
using Tallarel.Helpdesk.DomainModel.CategoryFolder;
using System;
using System.Linq;

namespace Tallarel.Helpdesk.CategoryFolders;

public interface ICategoryFolderService
{
    CategoryFolder Get(Guid id);

    IQueryable<CategoryFolder> GetAll();

    void Add(CategoryFolder categoryFolder);

    void Update(CategoryFolderUpdater categoryFolderUpdater);

    void Delete(Guid guidId);
}
