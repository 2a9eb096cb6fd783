/*
 * Exposes a specification's conditions as a sequence of filters over one entity type.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Common.App.Repositories;

public interface IBaseSpecification<TEntity> where TEntity : class, IEntity
{
    IEnumerable<IFilter<TEntity>> AsEnumerableFilters();
}
