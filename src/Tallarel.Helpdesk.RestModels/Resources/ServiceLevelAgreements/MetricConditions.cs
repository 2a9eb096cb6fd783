/*
 * Metric condition models share a required Id, Operator and Type, and each subclass adds an
 * Argument, either as a typed sequence or as one string.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements
{
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;

	public abstract class MetricCondition
	{
		[Required]
		public string Id { get; set; }

		[Required]
		public string Operator { get; set; }

		[Required]
		public string Type { get; set; }
	}

	public class MultipleConditionValues<T> : MetricCondition
	{
		/// <summary>
		/// Required rejects a null sequence but still accepts an empty one.
		/// </summary>
		[Required]
		public IEnumerable<T> Argument { get; set; }
	}

	public class SourceMetricCondition : MetricCondition
	{
		[Required]
		public string Argument { get; set; }
	}
}
