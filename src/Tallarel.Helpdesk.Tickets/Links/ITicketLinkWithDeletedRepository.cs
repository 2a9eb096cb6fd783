using System;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Tickets.Links
{
    /// <summary>
    /// Reads a link even after it was deleted, e.g. to announce its removal.
    /// </summary>
    public interface ITicketLinkWithDeletedRepository : IReadingRepositoryWithDeleted<Guid, TicketLink>
    {
    }
}
