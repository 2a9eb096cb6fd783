/*
 * Does the same as the ticket-added handler, but for TicketUpdated events. When the update has an
 * NVision origin, it ensures an initiator filter exists for the origin's user. It skips users who
 * already have such a filter in the filtering context and users the user service can't resolve.
 * Otherwise it adds the filter and commits. Updates from other origin types are ignored.
 */
using System.Linq;

using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.CustomFiltering;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.Users;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.Filters.UserFilter
{
    public class AddFilterOnTicketUpdated : IHandle<TicketUpdated>
    {
        private readonly ICustomFilteringContext _context;
        private readonly IFilterService _filterService;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;


        public AddFilterOnTicketUpdated(IUserService userService,
                                        IFilterService filterService,
                                        IUnitOfWork unitOfWork, ICustomFilteringContext context)
        {
            _userService = userService;
            _filterService = filterService;
            _unitOfWork = unitOfWork;
            _context = context;
        }


        public void Handle(TicketUpdated domainEvent)
        {
            if (domainEvent.Origin.Type == OriginType.NVision)
            {
                // Only NVision-origin updates reach the filter logic, and only the origin user's
                // id is passed on.
                AddInitiatorFilter(domainEvent.Origin.User.Id);
            }
        }

        private void AddInitiatorFilter(int userId)
        {
            // If any initiator filter already matches this user id, nothing is added, so each
            // update by a known initiator is a no-op here.
            if (_context.Filters.OfType<TicketEventInitiatorFilter>().Any(x => x.Initiator.Id == userId))
            {
                return;
            }

            // An unresolvable user id ends the method quietly, with no filter and no save.
            if (!_userService.TryGetUser(userId, out var initiator))
            {
                return;
            }

            var user = new TicketEventInitiatorFilter(initiator);
            _filterService.AddFilter(user);

            // The commit happens only on the path where a filter was actually added.
            _unitOfWork.SaveChanges();
        }
    }
}
