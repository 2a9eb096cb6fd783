/*
 * Bundles several ActionExceptions under ExceptionType.Aggregated and flags whether every action
 * failed; ErrorRestModel turns each entry into an inner error.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace Tallarel.nVision.Web.Exceptions
{
	public class AggregateActionException : AException
	{
		public readonly IEnumerable<ActionException> ActionsExceptions;
		public bool AllActionsFailed { get; }

		public AggregateActionException([NotNull] IEnumerable<ActionException> actionsExceptions, bool allActionsFailed)
			: base(ExceptionType.Aggregated)
		{
			AllActionsFailed = allActionsFailed;
			// A null sequence becomes an empty array, so ToString and ErrorRestModel can enumerate
			// it without checks.
			ActionsExceptions = actionsExceptions ?? new ActionException[0];
		}
		
		public override string ToString()
		{
			return "Aggregate action exception: " + string.Join(", ", ActionsExceptions.Select(e => e.ToString()));
		}
	}
}
