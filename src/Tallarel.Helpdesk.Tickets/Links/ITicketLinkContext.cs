/*
 * Exposes TicketLinks as an Entity Framework IDbSet.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using System.Data.Entity;

namespace Tallarel.Helpdesk.Tickets.Links
{
    public interface ITicketLinkContext
    {
        IDbSet<TicketLink> TicketLinks { get; set; }
    }
}
