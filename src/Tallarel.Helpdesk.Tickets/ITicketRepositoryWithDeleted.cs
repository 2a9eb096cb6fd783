using System;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.Tickets
{
    /// <summary>
    /// Reads tickets with the soft-deleted ones, for reports, links and handlers of removed tickets.
    /// </summary>
    public interface ITicketRepositoryWithDeleted :
        IReadingRepositoryWithDeleted<Guid, Ticket>,
        IReadingAllRepositoryWithDeleted<Guid, Ticket>,
        IFilteringRepositoryWithDeleted<Ticket>
    {
        Ticket GetWithDeleted(Guid pKey);
    }
}
