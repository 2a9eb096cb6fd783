/*
 * Holds three ticket counts tied to one Date, each marked Required for model validation.
 */
using System;

namespace Tallarel.Helpdesk.Application.Tickets.Stats.DateRange.Daily
{
	public class DailyStatsModel
	{
		[System.ComponentModel.DataAnnotations.Required]
		public int AllNotClosedAndNotDeleted { get; set; }

		[System.ComponentModel.DataAnnotations.Required]
		public int ClosedOrDeleted { get; set; }

		[System.ComponentModel.DataAnnotations.Required]
		public int Created { get; set; }

		[System.ComponentModel.DataAnnotations.Required]
		public DateTime Date { get; set; }
	}
}
