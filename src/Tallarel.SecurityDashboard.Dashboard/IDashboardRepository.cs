/*
 * Repository for dashboards keyed by Guid. It combines the generic read, read-all, add, update and
 * remove contracts and applies updates through a DashboardUpdater. It also reads and deletes
 * shared-dashboard sessions by id.
 */
using System;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public interface IDashboardRepository : IReadingRepository<Guid, DomainModel.Dashboard.Dashboard>,
        IReadingAllRepository<Guid, DomainModel.Dashboard.Dashboard>,
        IAddingRepository<Guid, DomainModel.Dashboard.Dashboard>,
        IUpdatingRepository<Guid, DomainModel.Dashboard.Dashboard, DashboardUpdater>,
        IRemovingRepository<Guid>
    {
        void DeleteSession(Guid sessionId);

        SharedDashboardSession GetSession(Guid sessionId);

    }
}
