/*
 * Repository contract for categories: adding, reading (single, async and all), updating through
 * CategoryUpdater and removing by Guid, plus Default, GetMaxOrder and SetCategoryAsDefault.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.nVision.Web.DomainCore.Repository;
using System;
using Tallarel.Helpdesk.DomainModel.CategoryFolder;

namespace Tallarel.Helpdesk.Categories
{
    public interface ICategoryRepository :
        IAddingRepository<Guid, Category>,
        IReadingRepository<Guid, Category>,
        IReadingRepositoryAsync<Guid, Category>,
        IReadingAllRepository<Guid, Category>,
        IUpdatingRepository<Guid, Category, CategoryUpdater>,
        IRemovingRepository<Guid>
    {
        Category Default { get; }
        int GetMaxOrder(CategoryFolder categoryFolder = null);
        void SetCategoryAsDefault(Guid categoryId);
    }
}
