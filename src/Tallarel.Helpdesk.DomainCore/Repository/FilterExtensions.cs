/*
 * Converts a sequence of IFilter wrappers into their Filter expressions, evaluated lazily as the
 * sequence is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainCore.Repository
{
	public static class FilterExtensions
	{
		public static IEnumerable<Expression<Func<T, bool>>> Convert<T>(this IEnumerable<IFilter<T>> filters)
		{
			return filters
				.Select(f => f.Filter);
		}
	}
}
