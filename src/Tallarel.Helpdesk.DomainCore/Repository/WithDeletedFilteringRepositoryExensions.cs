/*
 * Repeats the filter-extension overloads for IFilteringRepositoryWithDeleted. IFilter arguments
 * are unwrapped to their expressions through Convert. The ordered form calls the interface's Get
 * with those expressions, then hands the resulting queryable to order.Order, so ordering comes
 * after filtering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainCore.Repository
{
	public static class WithDeletedFilteringRepositoryExensions
	{
		public static IOrderedQueryable<T> Get<T>(this IFilteringRepositoryWithDeleted<T> repository, IEnumerable<IFilter<T>> filters,
			IOrder<T> order)
		{
			return repository.Get(filters.Convert(), order);
		}

		public static IOrderedQueryable<T> Get<T>(this IFilteringRepositoryWithDeleted<T> repository, IEnumerable<Expression<Func<T, bool>>> filters,
			IOrder<T> order)
		{
			var data = repository.Get(filters);
			return order.Order(data);
		}

		public static IQueryable<T> Get<T>(this IFilteringRepositoryWithDeleted<T> repository, IEnumerable<IFilter<T>> filters)
		{
			return repository.Get(filters.Convert());
		}
	}
}
