/*
 * Contract for adding, listing and removing links attached to tickets.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using System;
using System.Linq;

namespace Tallarel.Helpdesk.Tickets.Links
{
    public interface ITicketLinkService
    {
        void Add(TicketLink ticketLink);
        IQueryable<TicketLink> Get(Ticket ticket);
        /// <summary>
        /// The link is identified by Guid within the ticket; addEvents has no default and must be
        /// passed.
        /// </summary>
        void Remove(Ticket ticket, Guid id, bool addEvents);
    }
}
