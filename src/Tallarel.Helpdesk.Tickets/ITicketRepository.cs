/*
 * Ticket repository contract keyed by Guid that combines adding, reading, try-reading, filtering
 * and removing from shared base interfaces. It adds lookups by int display number and an update
 * path that reports its changes as events.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore.Repository;
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Tickets
{
    public interface ITicketRepository : IAddingRepository<Guid, Ticket>,
                                         IReadingRepository<Guid, Ticket>,
                                         IReadingAllRepository<Guid, Ticket>,
                                         ITryReadingRepository<Guid, Ticket>,
                                         IFilteringRepository<Ticket>,
                                         IRemovingRepository<Guid>
    {
        /// <summary>
        /// Overloads the Guid-keyed reads with a lookup by the int display number.
        /// </summary>
        Ticket Get(int displayId);
        Ticket SingleOrDefaultAsNoTracking(int displayId);
        /// <summary>
        /// Takes a TicketUpdater rather than a Ticket and returns the TicketEvent items the update
        /// yields.
        /// </summary>
        IEnumerable<TicketEvent> Update(TicketUpdater updater);
    }
}
