/*
 * Builds a Specification from the filters and runs it through the repository's GetAsync, returning
 * the items of the page it gives back. The short overloads only forward with null includes, which
 * the full overloads turn into an empty array. GetAllAsync sets no Skip or Take here, while
 * GetFirstOrDefaultAsync caps the result at one item.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

using Tallarel.nVisionDotNet.Common.App.Repositories;

namespace Tallarel.nVisionDotNet.Common.App.Extensions;

/// <summary>
/// Unpaged reads over a repository: every entity that passes all the filters (none: all of them),
/// or the first one in the given order.
/// </summary>
public static class GenericRepositoryExtensions
{
    /// <summary>
    /// Lets a caller pass a cancellation token without naming includes.
    /// </summary>
    public static Task<IReadOnlyCollection<T>> GetAllAsync<T, TKey>(this IGenericRepository<T, TKey> repository,
        IFilter<T>[] filters, CancellationToken cancellationToken)
        where T : class, IEntity<TKey>
        => repository.GetAllAsync(filters, null, cancellationToken);

    public static async Task<IReadOnlyCollection<T>> GetAllAsync<T, TKey>(this IGenericRepository<T, TKey> repository,
        IFilter<T>[]? filters = null, IIncludeTreeExpression<T>[]? includes = null,
        CancellationToken cancellationToken = default)
        where T : class, IEntity<TKey>
    {
        // A null filters array becomes empty, so the specification carries no filter.
        var specification = new Specification<T, TKey>(filters ?? []);
        var page = await repository.GetAsync(specification, includes ?? [], cancellationToken);
        return page.Items;
    }

    public static Task<T?> GetFirstOrDefaultAsync<T, TKey>(this IGenericRepository<T, TKey> repository,
        IFilter<T>[] filters, IOrder<T> orderBy, CancellationToken cancellationToken)
        where T : class, IEntity<TKey>
        => repository.GetFirstOrDefaultAsync(filters, orderBy, null, cancellationToken);

    public static async Task<T?> GetFirstOrDefaultAsync<T, TKey>(this IGenericRepository<T, TKey> repository,
        IFilter<T>[] filters, IOrder<T>? orderBy = null, IIncludeTreeExpression<T>[]? includes = null,
        CancellationToken cancellationToken = default)
        where T : class, IEntity<TKey>
    {
        // Take = 1 asks the repository for at most one item, taken in orderBy's order.
        var specification = new Specification<T, TKey>(orderBy!, filters) { Take = 1 };
        var page = await repository.GetAsync(specification, includes ?? [], cancellationToken);
        // An empty page gives null.
        return page.Items.FirstOrDefault();
    }
}
