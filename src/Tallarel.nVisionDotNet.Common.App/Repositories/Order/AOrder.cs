using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Common.App.Repositories.Order;

/// <summary>
/// Orders by one key, ascending or descending.
/// </summary>
public abstract class AOrder<T, TKey>(bool asc) : IOrder<T>
{
    public abstract Expression<Func<T, TKey>> OrderFunc { get; }

    public virtual IOrderedQueryable<T> ToOrderExpression(IQueryable<T> entities) =>
        asc ? entities.OrderBy(OrderFunc) : entities.OrderByDescending(OrderFunc);
}

/// <summary>
/// Orders by a key and then by a second one, both in the same direction.
/// </summary>
public abstract class AOrderThenOrder<T, TKey, TThenKey>(bool asc) : IOrder<T>
{
    public abstract Expression<Func<T, TKey>> OrderFunc { get; }
    public abstract Expression<Func<T, TThenKey>> ThenOrderFunc { get; }

    public IOrderedQueryable<T> ToOrderExpression(IQueryable<T> entities) =>
        asc
            ? entities.OrderBy(OrderFunc).ThenBy(ThenOrderFunc)
            : entities.OrderByDescending(OrderFunc).ThenByDescending(ThenOrderFunc);
}
