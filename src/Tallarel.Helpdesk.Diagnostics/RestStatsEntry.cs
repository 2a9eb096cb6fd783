/*
 * Per-endpoint aggregate of REST requests, with the average derived from the total duration and
 * the request count.
 */
using System;

namespace Tallarel.Helpdesk.Diagnostics
{
	public class RestStatsEntry
	{
		public string Endpoint { get; set; }

		public long RequestCount { get; set; }

		public TimeSpan AverageDuration
		{
			get
			{
				// Truncates to whole ticks; a RequestCount of zero throws.
				return TimeSpan.FromTicks(TotalDuration.Ticks / RequestCount);
			}
		}

		public TimeSpan MinDuration { get; set; }

		public TimeSpan MaxDuration { get; set; }

		public TimeSpan TotalDuration { get; set; }

	  public long ExceptionCount { get; set; }
	}
}
