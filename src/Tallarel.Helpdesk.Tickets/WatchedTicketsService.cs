/*
 * Returns a query over all tickets that the given user watches, matched by user id. The result
 * stays a queryable, so callers can add further filtering or sorting before it runs.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Tickets
{
    internal class WatchedTicketsService : IWatchedTicketsService
    {
        private readonly ITicketRepository _ticketRepository;

        public WatchedTicketsService(ITicketRepository ticketRepository)
        {
            _ticketRepository = ticketRepository;
        }

        public IQueryable<Ticket> GetWatchedTickets(int userId)
        {
            return _ticketRepository.GetAll().Where(t => t.Watchers.Any(u => u.Id == userId));
        }
    }
}
