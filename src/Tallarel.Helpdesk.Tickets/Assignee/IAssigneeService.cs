/*
 * Declares one yes-or-no check on a User, about ticket assignment.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Tickets.Assignee
{
    public interface IAssigneeService
    {
        bool HasAssignedToAnyTicket(User user);
    }
}
