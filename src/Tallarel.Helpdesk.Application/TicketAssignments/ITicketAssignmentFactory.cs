/*
 * Contract that builds a domain TicketAssignment from a NewTicketAssignment request model.
 */
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.RestModels.New;

namespace Tallarel.Helpdesk.Application.TicketAssignments
{
    public interface ITicketAssignmentFactory
    {
        TicketAssignment Create(NewTicketAssignment newTicketAssignment);
    }
}
