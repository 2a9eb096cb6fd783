/*
 * Exposes the priority and category sets that the repositories query and change.
 */
using System.Data.Entity;
using Tallarel.Helpdesk.DomainModel;

namespace Tallarel.Helpdesk.CategoriesAndPriorities
{
    public interface ICategoriesAndPrioritiesContext
    {
        IDbSet<Priority> Priorities { get; }
        IDbSet<Category> Categories { get; }
    }
}
