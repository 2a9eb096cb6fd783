/*
 * Bundles a query's ordering, filters and optional paging for entities keyed by TKey; the order
 * and filter array are fixed at construction, while Skip and Take remain settable afterwards.
 */
using System.Collections.Generic;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Common.App.Repositories;

public sealed class Specification<TEntity, TKey>(IOrder<TEntity> order, params IFilter<TEntity>[] filters)
    : ISpecification<TEntity> where TEntity : class, IEntity<TKey>
{
    private readonly IOrder<TEntity> _order = order;

    private readonly IFilter<TEntity>[] _filters = filters;

    /// <summary>
    /// With only filters given, the order is stored as null, so OrderBy returns null for such
    /// specifications.
    /// </summary>
    public Specification(params IFilter<TEntity>[] filters) : this(null!, filters)
    {
    }
    
    public IEnumerable<IFilter<TEntity>> AsEnumerableFilters()
    {
        return _filters;
    }

    public IOrder<TEntity> OrderBy()
    {
        return this._order;
    }

    public int? Skip { get; set;}
    public int? Take { get; set; }
}
