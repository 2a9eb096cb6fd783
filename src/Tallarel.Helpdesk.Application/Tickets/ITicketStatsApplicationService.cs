/*
 * Contract that returns ticket statistics as a string-keyed map of objects, given ticket filters,
 * nullable from and to dates, and the StatsType kinds requested.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Application.Tickets
{
    public interface ITicketStatsApplicationService
    {
        IDictionary<string, object> GetStats(IEnumerable<IFilter<Ticket>> filters,
            DateTime? from, DateTime? to, IEnumerable<StatsType> statsTypes);
    }
}
