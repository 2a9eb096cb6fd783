/*
 * Contract for adding, removing and listing the users who watch a ticket.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Tickets
{
    public interface IWatcherService
    {
        /// <summary>
        /// Add returns bool while Remove returns nothing; both take an explicitly flag that
        /// defaults to false.
        /// </summary>
        bool Add(Ticket ticket, User newWatcher, bool explicitly = false);
        void Remove(Ticket ticket, User user, bool explicitly = false);

        IQueryable<User> Get(Ticket ticket);
    }
}
