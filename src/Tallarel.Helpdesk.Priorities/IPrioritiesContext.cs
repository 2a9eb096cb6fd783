/*
 * Exposes the Entity Framework priority set that PriorityRepository queries and adds to.
 */
using System.Data.Entity;
using Tallarel.Helpdesk.DomainModel;

namespace Tallarel.Helpdesk.Priorities
{
    public interface IPrioritiesContext
    {
        IDbSet<Priority> Priorities { get; }
    }
}
