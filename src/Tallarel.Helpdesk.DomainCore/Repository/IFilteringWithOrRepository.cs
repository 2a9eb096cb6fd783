/*
 * Declares a Get that takes a sequence of filter expressions and returns a queryable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.DomainCore.Repository
{
	public interface IFilteringWithOrRepository<T>
	{
		IQueryable<T> Get(IEnumerable<Expression<Func<T, bool>>> filters);
	}
}
