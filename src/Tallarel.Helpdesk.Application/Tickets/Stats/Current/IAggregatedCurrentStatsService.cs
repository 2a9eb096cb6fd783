/*
 * Returns an AggregatedCurrentStatsServiceModel for the tickets selected by a sequence of
 * IFilter<Ticket> filters.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Application.Tickets.Stats.Current
{
    public interface IAggregatedCurrentStatsService
    {
        AggregatedCurrentStatsServiceModel Get(IEnumerable<IFilter<Ticket>> filters);
    }
}
