/*
 * Contract for priority storage: add, read one or all, update through a PriorityUpdater, and
 * remove by Guid key. It also gives access to the default priority and a way to change it.
 */
using System;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.nVision.Web.DomainCore.Repository;
using Priority=Tallarel.Helpdesk.DomainModel.Priority;

namespace Tallarel.Helpdesk.Priorities
{
    public interface IPriorityRepository : IAddingRepository<Guid, Priority>,
        IReadingRepository<Guid, Priority>,
        IReadingAllRepository<Guid, Priority>,
        IUpdatingRepository<Guid, Priority, PriorityUpdater>,
        IRemovingRepository<Guid>
    {
        Priority Default { get; }

        void SetPriorityAsDefault(Guid priorityId);
    }
}
