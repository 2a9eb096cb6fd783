/*
 * Deletes all ticket assignments of a user who was removed. Handle first sets the origin context
 * to the origin of the removal event. It then loads the assignments that match a filter on the
 * user's id, deletes each one by id, and saves once. The constructor reloads the current origin's
 * user from the user service before any event is handled.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.TicketAssignments;
using Tallarel.Helpdesk.TicketAssignments.Filters;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.DomainEvents;
using Tallarel.HelpDesk.Domain;

namespace Tallarel.Helpdesk.Handlers.Users
{
    /// <summary>
    /// Removes every ticket assignment held by a removed user. Construction already touches the
    /// origin context and user service, so creating the handler has side effects.
    /// </summary>
    public class RemoveTicketAssignmentOnUserRemoved : IHandle<UserRemoved>
    {
        private readonly IOriginContext _originContext;
        private readonly ITicketAssignmentRepository _ticketAssignmentRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;

        public RemoveTicketAssignmentOnUserRemoved(IUnitOfWork unitOfWork,
                                                   ITicketAssignmentRepository ticketAssignmentRepository,
                                                   IOriginContext originContext,
                                                   IUserService userService)
        {
            _unitOfWork = unitOfWork;
            _ticketAssignmentRepository = ticketAssignmentRepository;
            _originContext = originContext;
            _userService = userService;

            // Acts on whatever origin the context holds when the handler is built. Handle replaces
            // that origin afterwards.
            ForUserOriginGetFromPermanentStorage();
        }

        public void Handle(UserRemoved domainEvent)
        {
            // The deletions are recorded as coming from the same origin as the removal.
            _originContext.Origin = domainEvent.Origin;

            // ToList fetches every matching assignment before the first Delete, so the deletions
            // run over a fixed list.
            var ticketAssignments =
                _ticketAssignmentRepository.Get(new[] { new UserFilter(new[] { domainEvent.UserId }) }).ToList();

            foreach (var ticketAssignment in ticketAssignments)
            {
                _ticketAssignmentRepository.Delete(ticketAssignment.Id);
            }

            // Saves even when the user had no assignments.
            _unitOfWork.SaveChanges();
        }

        private void ForUserOriginGetFromPermanentStorage()
        {
            // Does nothing if there is no origin or the origin has no user.
            if (_originContext.Origin != null && _originContext.Origin.User != null)
            {
                // Replaces the origin's user with the user loaded by the same id from the user
                // service.
                _originContext.Origin.User = _userService.Get(_originContext.Origin.User.Id);
            }
        }
    }
}
