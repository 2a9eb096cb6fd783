/*
 * When a ticket is added with an NVision origin, makes sure a ticket-event initiator filter exists
 * for the origin's user. It first looks in the filtering context for an initiator filter that
 * already has that user id. It then resolves the user through the user service. Only when both
 * checks pass does it add the filter and save. Tickets from any other origin type leave the
 * filters unchanged.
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
    public class AddFilterOnTicketAdded : IHandle<TicketAdded>
    {
        private readonly ICustomFilteringContext _context;
        private readonly IFilterService _filterService;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;


        public AddFilterOnTicketAdded(IUserService userService,
                                      IFilterService filterService,
                                      IUnitOfWork unitOfWork, ICustomFilteringContext context)
        {
            _userService = userService;
            _filterService = filterService;
            _unitOfWork = unitOfWork;
            _context = context;
        }


        public void Handle(TicketAdded domainEvent)
        {
            if (domainEvent.Origin.Type == OriginType.NVision)
            {
                // The user id comes from the event's origin and is used only for NVision origins.
                AddInitiatorFilter(domainEvent.Origin.User.Id);
            }
        }

        private void AddInitiatorFilter(int userId)
        {
            // Duplicate guard: a user who already has an initiator filter gets no second one, so
            // repeated tickets by the same user add nothing.
            if (_context.Filters.OfType<TicketEventInitiatorFilter>().Any(x => x.Initiator.Id == userId))
            {
                return;
            }

            // A user id the service can't resolve is skipped silently instead of raising an error.
            if (!_userService.TryGetUser(userId, out var initiator))
            {
                return;
            }

            var user = new TicketEventInitiatorFilter(initiator);
            _filterService.AddFilter(user);

            // SaveChanges is reached only when a new filter was added. Both early returns skip it.
            _unitOfWork.SaveChanges();
        }
    }
}
