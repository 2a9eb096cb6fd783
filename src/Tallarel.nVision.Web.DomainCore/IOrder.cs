/*
 * Sorts a query by a key expression that subclasses supply. AOrder fixes the direction once, in
 * its constructor, and passes the expression itself, not a compiled delegate, to OrderBy or
 * OrderByDescending, so the sort stays translatable by the query provider.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Tallarel.nVision.Web.DomainCore
{
    public interface IOrder<TEntity>
    {
        IOrderedQueryable<TEntity> Order(IQueryable<TEntity> list);
    }

    public abstract class AOrder<TEntity, TKey> : IOrder<TEntity>
    {
        private readonly bool _asc;

        protected AOrder(bool asc)
        {
            _asc = asc;
        }

        public abstract Expression<Func<TEntity, TKey>> OrderFunc { get; }

        public IOrderedQueryable<TEntity> Order(IQueryable<TEntity> list)
        {
            return _asc ? list.OrderBy(OrderFunc) : list.OrderByDescending(OrderFunc);
        }
    }

    public enum OrderDirection
    {
        None,
        Asc,
        Desc
    }
}
