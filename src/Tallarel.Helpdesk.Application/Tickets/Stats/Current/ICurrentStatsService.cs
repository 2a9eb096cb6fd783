/*
 * Generic current-stats contract; the out variance lets an implementation returning a derived
 * model stand in where a base model is expected.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Application.Tickets.Stats.Current
{
    public interface ICurrentStatsService<out TModel>
    {
        TModel Get(IEnumerable<IFilter<Ticket>> filters);
    }
}
