/*
 * Moves a merged user account's ticket links onto the account it was merged into. Handle collects
 * tickets where the merged account is requester, assignee or creator, adds the tickets it watches,
 * and loads the remaining account by the event's UserId. Open tickets get that account as
 * requester or assignee in place of the merged one. Closed tickets, and tickets linked only as
 * creator or watcher, get it added as a watcher instead. All changes are saved together by one
 * SaveChanges call at the end.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Vision.Web.PropertyUpdater;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.DomainEvents;
using Tallarel.Helpdesk.Users.Merging;
using Tallarel.HelpDesk.Domain;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Handlers.TicketAssignment
{
    public class ProcessTicketsOnUserMerged : IHandle<UserAccountMerged>
    {
        private readonly MergingContextProvider _mergingContextProvider;
        private readonly IOriginContext _originContext;

        private readonly ITicketRepository _ticketRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;
        private readonly IWatchedTicketsService _watchedTicketsService;
        private readonly IWatcherService _watcherService;

        public ProcessTicketsOnUserMerged(
            ITicketRepository ticketRepository,
            IUserService userService,
            IWatcherService watcherService,
            IWatchedTicketsService watchedTicketsService,
            IUnitOfWork unitOfWork,
            IOriginContext originContext)
        {
            _ticketRepository = ticketRepository;
            _userService = userService;
            _unitOfWork = unitOfWork;
            _originContext = originContext;
            _watcherService = watcherService;
            _watchedTicketsService = watchedTicketsService;

            // Built once per handler around the injected origin context, so SetOriginContext in
            // Handle acts on that same context.
            _mergingContextProvider = new MergingContextProvider(_originContext);
        }

        public void Handle(UserAccountMerged domainEvent)
        {
            // The watched list is read before SetOriginContext is called and before any ticket is
            // changed.
            var watchedTickets = _watchedTicketsService.GetWatchedTickets(domainEvent.MergedUserId);
            _mergingContextProvider.SetOriginContext();
            var tickets = _ticketRepository.GetAll()
                .Where(t => (t.Requester != null && t.Requester.Id == domainEvent.MergedUserId) ||
                    (t.Assignee != null && t.Assignee.Id == domainEvent.MergedUserId)
                    || (t.CreatorUser != null && t.CreatorUser.Id == domainEvent.MergedUserId))
                .Union(watchedTickets)
                .ToList();
            var user = _userService.Get(domainEvent.UserId);
            foreach (var ticket in tickets)
            {
                // && binds tighter than ||, so this is true when the merged account is requester
                // or assignee. A match only as creator, or only through watching, falls to the
                // watcher branch below.
                if (ticket.Requester != null && ticket.Requester.Id == domainEvent.MergedUserId
                    || ticket.Assignee != null && ticket.Assignee.Id == domainEvent.MergedUserId)
                {
                    // Example: if the merged account is requester of a closed ticket, nothing is
                    // reassigned and the remaining account is added as a watcher instead.
                    if (ticket.Status != TicketStatus.Closed)
                    {
                        if (ticket.Requester != null && ticket.Requester.Id == domainEvent.MergedUserId)
                        {
                            // Each updater sets only the Id and one property, so a ticket where
                            // the merged account is both requester and assignee gets two separate
                            // updates.
                            var requesterTicketUpdater = new TicketUpdater
                            {
                                Id = ticket.Id
                            };
                            requesterTicketUpdater.Requester = PropertyUpdater<User>.Update(user);
                            _ticketRepository.Update(requesterTicketUpdater);
                        }


                        // Only a ticket assigned to the merged account gets the remaining account
                        // as assignee; an unassigned ticket stays unassigned.
                        if (ticket.Assignee != null && ticket.Assignee.Id == domainEvent.MergedUserId)
                        {
                            var assigneeTicketUpdater = new TicketUpdater
                            {
                                Id = ticket.Id
                            };
                            assigneeTicketUpdater.Assignee = PropertyUpdater<User>.Update(user);
                            _ticketRepository.Update(assigneeTicketUpdater);
                        }
                    }
                    else
                    {
                        _watcherService.Add(ticket, user);
                    }
                }
                else
                {
                    _watcherService.Add(ticket, user);
                }
            }
            // Nothing is saved per ticket; if an exception is thrown inside the loop, this call is
            // not reached.
            _unitOfWork.SaveChanges();
        }
    }
}
