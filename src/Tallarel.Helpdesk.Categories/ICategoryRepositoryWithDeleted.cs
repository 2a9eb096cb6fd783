using System;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.Categories
{
    /// <summary>
    /// Reads categories with the soft-deleted ones, e.g. to name them in reports on old tickets.
    /// </summary>
    public interface ICategoryRepositoryWithDeleted : IReadingAllRepositoryWithDeleted<Guid, Category>
    {
        Category GetWithDeleted(Guid pKey);
    }
}
