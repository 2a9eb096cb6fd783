/*
 * Filter-only variant that needs just IEntity and no key type, yet still returns an ordered query.
 */
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.nVision.Web.DomainCore.Repository
{
    public interface IReadingWithFiltersRepository<TEntity> where TEntity : class, IEntity
    {
        IOrderedQueryable<TEntity> Get(IEnumerable<IFilter<TEntity>> filters);
    }
}
