/*
 * One time span, open-ended when its end is null, flagged whether the metric runs.
 */
using System;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Calculator
{
	public class DateChainHandler
	{
		public DateTime ChainHandlerStart { get; set; }
		public DateTime? ChainHandlerEnd { get; set; }
		public bool IsMetricRuning { get; set; }
	}
}
