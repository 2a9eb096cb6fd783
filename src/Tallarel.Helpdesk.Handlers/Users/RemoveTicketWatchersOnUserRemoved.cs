/*
 * When a user is removed, takes that user off the watcher list of every ticket they watch. The
 * handler first copies the event's origin into the shared origin context. It then queries tickets
 * through a WatchedFilter on the user's id, ordered by id, removes the user as a watcher from each
 * one through the watcher service, and commits once.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Filters.TicketFilters;
using Tallarel.Helpdesk.Tickets.Ordering.TicketsOrdering;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.DomainEvents;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Handlers.Users
{
    public class RemoveTicketWatchersOnUserRemoved : IHandle<UserRemoved>
    {
        private readonly IOriginContext _originContext;
        private readonly ITicketRepository _ticketRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;
        private readonly IWatcherService _watcherService;

        public RemoveTicketWatchersOnUserRemoved(IUnitOfWork unitOfWork,
            ITicketRepository ticketRepository,
            IWatcherService watcherService,
            IUserService userService,
            IOriginContext originContext)
        {
            _unitOfWork = unitOfWork;
            _ticketRepository = ticketRepository;
            _watcherService = watcherService;
            _userService = userService;
            _originContext = originContext;
        }

        public void Handle(UserRemoved domainEvent)
        {
            // The origin is set before any Remove call, so code that reads the origin context
            // during the removals sees this removal's origin.
            _originContext.Origin = domainEvent.Origin;

            var filters = new IFilter<Ticket>[]
            {
                new WatchedFilter(new[] { domainEvent.UserId })
            };

            var tickets = _ticketRepository
                .Get(filters, new IdOrder())
                .ToList();

            foreach (var ticket in tickets)
            {
                // If no ticket is watched by the user, the loop body never runs and SaveChanges
                // still runs.
                _watcherService.Remove(ticket, _userService.Get(domainEvent.UserId));
            }

            _unitOfWork.SaveChanges();
        }
    }
}
