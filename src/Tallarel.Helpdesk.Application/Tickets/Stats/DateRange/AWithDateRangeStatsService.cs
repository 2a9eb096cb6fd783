/*
 * Base for statistics services that compute a TStats result over a time span, using a repository
 * that also returns deleted tickets.
 */
using System;
using Tallarel.Helpdesk.Tickets;

namespace Tallarel.Helpdesk.Application.Tickets.Stats.DateRange
{
	public abstract class AWithDateRangeStatsService<TStats>
	{
		protected readonly ITicketRepositoryWithDeleted TicketRepository;

		protected AWithDateRangeStatsService(ITicketRepositoryWithDeleted ticketRepository)
		{
			TicketRepository = ticketRepository;
		}

		public abstract TStats Get(DateTime from, DateTime to);
	}
}
