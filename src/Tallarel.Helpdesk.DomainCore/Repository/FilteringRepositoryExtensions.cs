/*
 * Adds Get overloads to IFilteringRepository that accept IFilter wrappers and an optional IOrder.
 * The IFilter overloads unwrap the filters through Convert. The ordered overload first fetches the
 * filtered queryable, then passes it to order.Order, so ordering is applied after filtering.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System;
using System.Linq;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.DomainCore.Repository
{
	public static class FilteringRepositoryExtensions
	{
		public static IQueryable<T> Get<T>(this IFilteringRepository<T> repository, IEnumerable<IFilter<T>> filters)
		{
			return repository.Get(filters.Convert());
		}

		public static IQueryable<T> Get<T>(this IFilteringRepository<T> repository, IEnumerable<IFilter<T>> filters, IOrder<T> order)
		{
			return repository.Get(filters.Convert(), order);
		}

		public static IOrderedQueryable<T> Get<T>(this IFilteringRepository<T> repository, IEnumerable<Expression<Func<T, bool>>> filters,
			IOrder<T> order)
		{
			var data = repository.Get(filters);
			return order.Order(data);
		}
	}
}
