/*
 * Declares a single operation that takes a set of filters and returns them as a sequence of filter
 * expressions.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainCore
{
	public interface IFiltersGrouping<T>
	{
		IEnumerable<Expression<Func<T, bool>>> GroupFilters(IEnumerable<IFilter<T>> filters);
	}
}
