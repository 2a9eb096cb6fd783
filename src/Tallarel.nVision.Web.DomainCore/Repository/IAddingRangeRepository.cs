/*
 * Adds a batch of entities in one call; unlike AddOrUpdate it returns no keys.
 */
using System.Collections.Generic;

namespace Tallarel.nVision.Web.DomainCore.Repository
{
    public interface IAddingRangeRepository<TPKey, TEntity> where TEntity : class, IEntity<TPKey>
    {
        void AddRange(IEnumerable<TEntity> newEntities);
    }
}
