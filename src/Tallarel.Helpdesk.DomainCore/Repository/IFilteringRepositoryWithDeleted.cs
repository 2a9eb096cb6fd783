/*
 * Declares a Get that takes filter expressions and returns the matching items as a queryable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.DomainCore.Repository
{
	public interface IFilteringRepositoryWithDeleted<T>
	{
		IQueryable<T> Get(IEnumerable<Expression<Func<T, bool>>> filters);
	}
}
