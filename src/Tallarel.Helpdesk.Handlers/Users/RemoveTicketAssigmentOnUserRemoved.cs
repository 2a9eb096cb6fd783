/*
 * Deletes every ticket assignment that belongs to a removed user. The origin context is set from
 * the event first, then the assignments are queried by the user's id, deleted one by one, and
 * saved once.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainCore.OriginContext;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.TicketAssignments;
using Tallarel.Helpdesk.TicketAssignments.Filters;
using Tallarel.Helpdesk.UnitOfWork;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.Users
{
    public class RemoveTicketAssigmentOnUserRemoved : IHandle<UserRemoved>
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly ITicketAssignmentRepository _ticketAssignmentRepository;
        private readonly IOriginContext _originContext;

        public RemoveTicketAssigmentOnUserRemoved(
            IUnitOfWork unitOfWork,
            ITicketAssignmentRepository ticketAssignmentRepository,
            IOriginContext originContext)
        {
            _unitOfWork = unitOfWork;
            _ticketAssignmentRepository = ticketAssignmentRepository;
            _originContext = originContext;
        }

        public void Handle(UserRemoved domainEvent)
        {
            // Set before any query or delete, so code that reads the origin context during the
            // deletes sees this event's origin.
            _originContext.Origin = domainEvent.Origin;

            // Copied into a list before the loop, so the deletes do not run while the query result
            // is still being read. A user with no assignments gives an empty list and nothing is
            // deleted.
            var ticketAssignments =
                _ticketAssignmentRepository.Get(new[] {new UserFilter(new[] {domainEvent.UserId})}).ToList();

            foreach (var ticketAssignment in ticketAssignments)
            {
                _ticketAssignmentRepository.Delete(ticketAssignment.Id);
            }
            // Runs even when nothing was deleted.
            _unitOfWork.SaveChanges();
            
        }
    }
}
