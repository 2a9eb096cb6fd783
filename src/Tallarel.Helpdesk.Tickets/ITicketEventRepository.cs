/*
 * Read-only repository contract for TicketEvent keyed by Guid, combining single, all, filtered and
 * ordered reads from shared base interfaces; it declares no adding or removing.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore.Repository;
using System;
using System.Linq;

namespace Tallarel.Helpdesk.Tickets
{
    public interface ITicketEventRepository : IReadingRepository<Guid, TicketEvent>,
    IReadingAllRepository<Guid, TicketEvent>,
    IReadingWithFiltersAndOrderingRepository<Guid, TicketEvent>,
    IFilteringRepository<TicketEvent>
    {
        /// <summary>
        /// Returns IQueryable, so further filters compose on it and run only when enumerated.
        /// </summary>
        IQueryable<TicketEvent> GetAsNoTracking();
    }
}
