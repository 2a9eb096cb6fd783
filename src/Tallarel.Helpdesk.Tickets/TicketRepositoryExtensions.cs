/*
 * Loads a ticket from an id given as text, accepting either a GUID or an integer id.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Tickets
{
    public static class TicketRepositoryExtensions
    {
        public static Ticket Get(this ITicketRepository ticketRepository, string parameterId)
        {
            // The GUID form is tried first; a purely numeric string such as "42" fails
            // Guid.TryParse and goes on to the int lookup.
            if (Guid.TryParse(parameterId, out var guid))
            {
                return ticketRepository.Get(guid);
            }

            if (int.TryParse(parameterId, out var id))
            {
                return ticketRepository.Get(id);
            }

            throw new ArgumentException<Ticket>("cannot convert id");
        }
    }
}
