/*
 * Bundles the new-ticket source shares and the average reaction times for one time span into a
 * single model, asking each specialised service with the same bounds. An extension also lets any
 * date-range service be called with open-ended nullable bounds.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.Application.Tickets.Stats.DateRange.AverageReactionTime;
using Tallarel.Helpdesk.Application.Tickets.Stats.DateRange.SourceOfNewTickets;

namespace Tallarel.Helpdesk.Application.Tickets.Stats.DateRange
{
	public class AggregatedWithDateRangeStatServiceModel
	{
		[System.ComponentModel.DataAnnotations.Required]
		public IList<BaseReactionTimeTicketStatsModel> AverageReactionTime { get; set; }

		[System.ComponentModel.DataAnnotations.Required]
		public SourceOfNewTicketsStatServiceModel SourceOfNewTickets { get; set; }
	}

	public class AggregatedWithDateRangeStatsService : IAggregatedWithDateRangeStatsService
	{
		private readonly IAverageReactionTimeTicketStatsService _averageReactionTimeTicketStats;
		private readonly ISourceOfNewTicketsStatsService _sourceOfNewTicketsStats;

		public AggregatedWithDateRangeStatsService(
			ISourceOfNewTicketsStatsService sourceOfNewTicketsStats,
			IAverageReactionTimeTicketStatsService averageReactionTimeTicketStats
			)
		{
			_sourceOfNewTicketsStats = sourceOfNewTicketsStats;
			_averageReactionTimeTicketStats = averageReactionTimeTicketStats;
		}

		public AggregatedWithDateRangeStatServiceModel Get(DateTime from, DateTime to)
		{
			// With SourceOfNewTicketsStatsService behind the interface, SourceOfNewTickets comes
			// back null when no ticket falls in the range, so this property can be null despite
			// its Required attribute.
			return new AggregatedWithDateRangeStatServiceModel
			{
				SourceOfNewTickets = _sourceOfNewTicketsStats.Get(from, to),
				AverageReactionTime = _averageReactionTimeTicketStats.Get(from, to),
			};
		}
	}

	public static class WithDateRangeStatServiceExtensions
	{
		public static TModel Get<TModel>(this IWithDateRangeStatService<TModel> service, DateTime? from, DateTime? to)
		{
			// A missing bound widens to the extreme DateTime value, so Get(null, null) spans all
			// time. Because the source-of-tickets service compares with strict inequalities, a
			// ticket dated exactly MinValue or MaxValue would still be left out.
			return service.Get(from ?? DateTime.MinValue, to ?? DateTime.MaxValue);
		}
	}
}
