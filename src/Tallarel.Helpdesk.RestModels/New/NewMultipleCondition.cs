/*
 * Adds an Argument holding a sequence of strings to NewMetricCondition.
 */
namespace Tallarel.Helpdesk.RestModels.New
{
	using System.Collections.Generic;

	public class NewMultipleCondition : NewMetricCondition
	{
		public IEnumerable<string> Argument { get; set; }
	}
}
