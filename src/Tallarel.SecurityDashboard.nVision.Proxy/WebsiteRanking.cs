/*
 * Describes one website ranking row with total time, URL and visit count, each marked required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.nVision.Proxy
{
	public class WebsiteRanking
	{
		[Required]
		public Int64 TotalTime { get; set; }

		[Required]
		public string Url { get; set; }

		[Required]
		public int Visits { get; set; }
	}
}
