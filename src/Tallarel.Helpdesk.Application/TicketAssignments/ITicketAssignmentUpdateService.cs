/*
 * Contract that applies an AssignmentUpdate request model and returns no result.
 */
using Tallarel.Helpdesk.RestModels.Update;

namespace Tallarel.Helpdesk.Application.TicketAssignments
{
    public interface ITicketAssignmentUpdateService
    {
        void Update(AssignmentUpdate updater);
    }
}
