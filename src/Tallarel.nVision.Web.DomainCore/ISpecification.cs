/*
 * Exposes a specification as a sequence of filters over TEntity.
 */
using System.Collections.Generic;

namespace Tallarel.nVision.Web.DomainCore
{
    public interface ISpecification<TEntity>
    {
        IEnumerable<IFilter<TEntity>> AsEnumerableFilters();
    }
}
