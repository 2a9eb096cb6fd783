/*
 * Builds paged results from queries in a fixed order. Filters are chained with Where, an order is
 * applied, the query is counted and cut by offset and limit, and the items can be mapped to
 * another type. Specification and ordering objects supply the filters and the order, and fresh
 * defaults replace them when they are null.
 */
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Data.Entity;

namespace Tallarel.Core.Domain.Model.Rest {
    public static class PaginationResultExtensions {
        /// <summary>
        /// Chains every filter as a Where call, so an item must match all of them, then lets order
        /// sort the result. Two filters give q.Where(f1).Where(f2); an empty list leaves q
        /// unfiltered.
        /// </summary>
        public static IOrderedQueryable<T> ApplyQueryParams<T>(
                this IQueryable<T> q, 
                IEnumerable<Expression<Func<T, bool>>> filters, 
                IOrder<T> order
            ) => order.Order(filters.Aggregate(q, (current, filter) => current.Where(filter)));
        public static IOrderedQueryable<T> ApplyQueryParams<T, TSpecification, TOrdering>(
                this IQueryable<T> q,
                TSpecification specification,
                TOrdering ordering
        ) where TSpecification : ISpecification<T>, new()
        where TOrdering : IOrdering<T>, new() {
            // The new() constraint lets a null specification or ordering be replaced by a default
            // instance.
            if (specification == null) {
                specification = new TSpecification();
            }
            var filters = specification.AsEnumerableFilters().Select(f => f.Filter).ToList();
            if (ordering == null) {
                ordering = new TOrdering();
            }
            var order = ordering.AsOrder();
            return ApplyQueryParams(q, filters, order);
        }

        /// <summary>
        /// Counts the whole query for Total, returns an empty page for a zero limit, and otherwise
        /// skips and takes before loading the page into an array.
        /// </summary>
        public static async Task<PaginationResult<TElement>> ToPaginationResult<TElement>(
                this IQueryable<TElement> q,
                int offset,
                int? limit
        ) {
            var total = await q.CountAsync();
            IEnumerable<TElement> result;
            if (limit.HasValue && limit.Value == 0) {
                result = Enumerable.Empty<TElement>();
            } else {
                q = q.Skip(offset);
                if (limit.HasValue) {
                    q = q.Take(limit.Value);
                }
                result = await q.ToArrayAsync();
            }

            return new PaginationResult<TElement>(result, offset, limit, total); ;
        }

        /// <summary>
        /// Applies the parameter object's Filter and Order, then pages with its Offset and Limit;
        /// the async calls need an Entity Framework-backed query.
        /// </summary>
        public static async Task<PaginationResult<TElement>> ToPaginationResult<TElement, TSpecification, TOrdering>(
                this IQueryable<TElement> q,
                GetCollectionQueryParams<TSpecification, TOrdering> param
        ) where TSpecification : ISpecification<TElement>, new()
            where TOrdering : IOrdering<TElement>, new() {
            var filteredOrderdQ = q.ApplyQueryParams(param.Filter, param.Order);
            return await filteredOrderdQ.ToPaginationResult(param.Offset, param.Limit);
        }

        /// <summary>
        /// Pages first and then maps only the page's items, so Total and the paging figures
        /// describe the source elements.
        /// </summary>
        public static async Task<PaginationResult<TOut>> ToPaginationResult<TOut,TElement,TSpecification,TOrdering>(
                this IQueryable<TElement> q,
                GetCollectionQueryParams<TSpecification, TOrdering> param,
                Func<TElement,TOut> castItem
        ) where TSpecification : ISpecification<TElement>, new()
            where TOrdering : IOrdering<TElement>, new() {
            var paginationResult = await q.ToPaginationResult(param);
            return paginationResult.Cast(castItem);
        }
        /// <summary>
        /// Repeats the filter and paging steps inline, then awaits castItem for each item in turn.
        /// </summary>
        public static async Task<PaginationResult<TOut>> ToPaginationResult<TOut,TElement,TSpecification, TOrdering>(
                this IQueryable<TElement> q,
                GetCollectionQueryParams<TSpecification, TOrdering> param,
                Func<TElement, Task<TOut>> castItem
        ) where TSpecification : ISpecification<TElement>, new()
            where TOrdering : IOrdering<TElement>, new() {
            var filteredOrderdQ = q.ApplyQueryParams(param.Filter, param.Order);
            var paginationResult = await filteredOrderdQ.ToPaginationResult(param.Offset, param.Limit);
            return await paginationResult.Cast(castItem);
        }

    }
}
