/*
 * Takes a list of filters and one ordering and returns an ordered query, which callers can extend
 * with ThenBy.
 */
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.nVision.Web.DomainCore.Repository
{
    public interface IReadingWithFiltersAndOrderingRepository<TPKey, TEntity> where TEntity : class, IEntity<TPKey>
    {
        IOrderedQueryable<TEntity> Get(IEnumerable<IFilter<TEntity>> filters, IOrder<TEntity> ordering);
    }
}
