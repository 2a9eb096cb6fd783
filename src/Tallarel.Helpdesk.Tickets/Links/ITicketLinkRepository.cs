/*
 * Joins the adding, reading, read-all and removing contracts for ticket links keyed by Guid, and
 * declares no members of its own.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.Tickets.Links
{
    public interface ITicketLinkRepository :
        IAddingRepository<Guid, TicketLink>,
        IReadingRepository<Guid, TicketLink>,
        IReadingAllRepository<Guid, TicketLink>,
        IRemovingRepository<Guid>
    {
    }
}
