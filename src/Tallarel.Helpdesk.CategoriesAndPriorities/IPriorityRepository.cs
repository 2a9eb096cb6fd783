/*
 * Declares priority storage: adding, reading by key, reading filtered or all, updating through a
 * PriorityUpdater and removing by key. It also covers reading the default priority and choosing
 * which priority is the default.
 */
using System;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel;

namespace Tallarel.Helpdesk.CategoriesAndPriorities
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
