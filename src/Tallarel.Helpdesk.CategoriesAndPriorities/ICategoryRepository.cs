/*
 * Declares category storage: adding, reading by key, reading filtered or all, updating through a
 * CategoryUpdater and removing by key. It also covers reading the default category and choosing
 * which category is the default.
 */
using Tallarel.Helpdesk.DomainCore;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel;
using System;

namespace Tallarel.Helpdesk.CategoriesAndPriorities
{
    public interface ICategoryRepository : IAddingRepository<Guid, Category>,
        IReadingRepository<Guid, Category>,
        IReadingAllRepository<Guid, Category>,
        IUpdatingRepository<Guid, Category, CategoryUpdater>,
        IRemovingRepository<Guid>
    {
        Category Default { get; }
        void SetCategoryAsDefault(Guid categoryId);
    }
}
