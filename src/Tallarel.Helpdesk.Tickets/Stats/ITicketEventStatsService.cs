/*
 * Contract for producing ticket event statistics as a string-keyed dictionary.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Tickets.Stats
{
    public interface ITicketEventStatsService
    {
        IDictionary<string, object> GetStats();
    }
}
