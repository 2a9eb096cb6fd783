/*
 * Answers whether a user is the assignee of any non-deleted ticket by running a LINQ Any over
 * every ticket the repository returns from GetAll.
 */
namespace Tallarel.Helpdesk.Tickets.Assignee
{
    using System.Linq;
    using Tallarel.Helpdesk.DomainModel.Users;

    public class AssigneeService : IAssigneeService
    {
        private readonly ITicketRepository _ticketRepository;

        public AssigneeService(ITicketRepository ticketRepository)
        {
            this._ticketRepository = ticketRepository;
        }

        public bool HasAssignedToAnyTicket(User user)
        {
            // Any stops at the first match, and tickets flagged Deleted never count toward the
            // result.
            return this._ticketRepository.GetAll().Any(x => x.Assignee.Id == user.Id && !x.Deleted);
        }
    }
}
