using System;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.TicketAssignments
{
    /// <summary>
    /// Reads assignment rules with the deleted ones, e.g. to name the rule that acted in a ticket's history.
    /// </summary>
    public interface ITicketAssignmentRepositoryWithDeleted :
        IReadingRepositoryWithDeleted<Guid, TicketAssignment>,
        IReadingAllRepositoryWithDeleted<Guid, TicketAssignment>
    {
    }
}
