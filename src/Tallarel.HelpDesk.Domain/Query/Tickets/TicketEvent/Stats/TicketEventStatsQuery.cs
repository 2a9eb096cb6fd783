/*
 * Query with no parameters that yields the aggregated ticket event statistics.
 */
using Tallarel.Core.Domain;

namespace Tallarel.HelpDesk.Domain.Query.Tickets.TicketEvent.Stats;

public class TicketEventStatsQuery : IQuery<AggregatedTicketEventStatsModel>;
