using System;
using Tallarel.nVision.Web.DomainCore.Repository;
using Priority = Tallarel.Helpdesk.DomainModel.Priority;

namespace Tallarel.Helpdesk.Priorities
{
    /// <summary>
    /// Reads priorities with the soft-deleted ones, e.g. to name them in reports on old tickets.
    /// </summary>
    public interface IPriorityRepositoryWithDeleted : IReadingAllRepositoryWithDeleted<Guid, Priority>
    {
        Priority GetWithDeleted(Guid pkey);
    }
}
