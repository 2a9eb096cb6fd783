/*
 * Returns, as a composable query, the tickets watched by the user with the given int id.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using System.Linq;

namespace Tallarel.Helpdesk.Tickets
{
    public interface IWatchedTicketsService
    {
        IQueryable<Ticket> GetWatchedTickets(int userId);
    }
}
